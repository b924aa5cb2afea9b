using UnityEngine;

/// <summary>
/// Removes a one-shot particle effect once its system has stopped playing.
/// </summary>
public class PushEffect : MonoBehaviour
{
    private ParticleSystem particleSystem;
    // Use this for initialization
    void Start ()
	{
		particleSystem = gameObject.GetComponent<ParticleSystem>();
	}
	
	// Update is called once per frame
	void Update () {
        if (particleSystem.isStopped)
        {
			Destroy(gameObject);
        }
	}
}

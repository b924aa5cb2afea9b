/*
 * Lets the hammer slide left when the device is tilted. While the hammer is right of leftBounce
 * and the accelerometer x reading is below -0.8, it moves left at dragSpeed units per second. Once
 * its entity is pushed, the component disables itself and tilting no longer moves it.
 */
using UnityEngine;

public class Level098Hammer : MonoBehaviour
{
    #region SERIALIZABLE PROPERTIES

    public float leftBounce;

    #endregion
    #region PRIVATE PROPERTIES 

    private float dragSpeed = 2f;
    private Vector3 targetPosition;

    #endregion
    #region MONOBEHAUIOUR METHODS

    private void Start()
    {
        GetComponent<Entity>().SetOnPushAction(() =>
        {
            this.enabled = false;
        });
    }

    private void Update()
    {
        // The bound is checked before each step, so the hammer can end up as much as one step (2 ×
        // deltaTime) past leftBounce.
        if (transform.position.x > leftBounce)
        {
            if (Input.acceleration.x < -0.8f)
            {
                targetPosition = transform.position;
                targetPosition.x -= dragSpeed * Time.deltaTime;
                targetPosition.z = -1f;
                transform.position = targetPosition;
            }
        }
    }

    #endregion
}

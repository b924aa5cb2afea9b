/*
 * Once the crowbar entity is pushed, turns on the wheel's collider so the wheel can take clicks.
 */
using UnityEngine;

public class Level121Crowbar : MonoBehaviour
{
    [SerializeField]
    private Collider2D _wheelCollider;

    void Start()
    {
        GetComponent<Entity>().SetOnPushAction(delegate
        {
             _wheelCollider.enabled = true;
        });
    }
}

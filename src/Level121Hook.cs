/*
 * Once the hook entity is pushed, turns on the barrel's collider so the barrel can take clicks.
 */
using UnityEngine;

public class Level121Hook : MonoBehaviour
{
    [SerializeField]
    private Collider2D _barrelCollider;

    void Start()
    {
        GetComponent<Entity>().SetOnPushAction(delegate
        {
            _barrelCollider.enabled = true;
        });
    }
}

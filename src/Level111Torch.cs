/*
 * Turns the torch's fire off once its entity is pushed.
 */
using UnityEngine;

public class Level111Torch : MonoBehaviour
{
    public Entity entity;
    public GameObject fire;

    void Start()
    {
        entity.SetOnPushAction(() =>
        {
            fire.SetActive(false);
        });
    }
}

/*
 * Passes every object entering this trigger to the controller's order check.
 */
using UnityEngine;
using DG.Tweening;

public class Level068HitDetector : MonoBehaviour
{
    public Level068Controller controller;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        controller.CheckItem(collider.gameObject);
    }
}

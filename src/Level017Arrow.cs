/*
 * Each click turns an arrow 30 degrees clockwise toward a target angle kept in zRotation. The
 * arrow tweens there in 0.3 s with its collider off, so clicks cannot stack. When the turn ends it
 * re-enables the collider and asks the controller to check every arrow.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level017Arrow : MonoBehaviour, IPointerClickHandler
{
    private float zRotation;
    private Collider2D collider;
    private System.Action onRotationComplete;
    public float validRotation;
    public Level017Controller controller;
    public AudioClip tapSound;
    private AudioManager audioManager;

    void Start()
    {
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        zRotation = transform.localEulerAngles.z;
        collider = gameObject.GetComponent<Collider2D>();
        onRotationComplete = OnRotationComplete;
    }

    public bool IsValid()
    {
        return zRotation == validRotation;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        collider.enabled = false;
        zRotation -= 30;
        // The value starts from the angle Unity reports (0 to 360) and drops by 30 per click. At
        // -360 or below it resets to 0, for example 30, 0, -30 … -330, 0.
        if (zRotation <= -360)
        {
            zRotation = 0;
        }
        LeanTween.rotateZ(gameObject, zRotation, 0.3f).setOnComplete(onRotationComplete);
        audioManager.PlaySound(tapSound);
    }

    void OnRotationComplete()
    {
        collider.enabled = true;
        controller.CheckCombination();
    }
}

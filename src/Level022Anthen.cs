/*
 * Lets the player drag the antenna while showing which symbol it is near. Each drag frame moves it
 * by the pointer's world offset from the drag start. The same frame sets each symbol's alpha, and
 * the signal volume, from the distance to that symbol's point. On release the antenna tweens back
 * to where the drag began. The controller is locked at release and unlocked when the return tween
 * ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level022Anthen : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public LevelController controller;
    public Transform[] symbolPoints;
    public SpriteRenderer[] symbols;
    private Vector3 initialPosition;
    private Vector3 touchPosition;
    private Vector3 targetPosition;
    private AudioManager audioManager;
    private System.Action onAnthenReturned;
    public AudioSource signalSound;

    void Start () {
        targetPosition = new Vector3();
        audioManager = FindObjectOfType<AudioManager>();
        onAnthenReturned = OnAnthenReturned;
    }

    private void OnAnthenReturned()
    {
        controller.Unlock();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        touchPosition = Camera.main.ScreenToWorldPoint(eventData.position);
        initialPosition = transform.position;
        // The signal plays on its own AudioSource, so it is muted here whenever global sound is
        // off.
        if (AudioManager.Instance.GetSoundEnabled())
        {
            signalSound.mute = false;
        } else
        {
            signalSound.mute = true;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Volume resets each frame and rises only for a symbol within 0.6 units. If several
        // symbols are that close, the last one in the array sets the volume.
        signalSound.volume = 0;
        targetPosition.Set(initialPosition.x + (Camera.main.ScreenToWorldPoint(eventData.position).x - touchPosition.x), initialPosition.y + (Camera.main.ScreenToWorldPoint(eventData.position).y - touchPosition.y), initialPosition.z);
        transform.position = targetPosition;
        // symbols is indexed in step with symbolPoints, so it needs at least as many entries.
        for (int i = 0; i < symbolPoints.Length; i++)
        {
            Transform point = symbolPoints[i];
            if (Vector2.Distance(point.position, transform.position) < 0.6f) {
                float alpha = 1 - (Vector2.Distance(point.position, transform.position) / 0.6f);
                symbols[i].color = new Color(1, 1, 1, alpha);
                signalSound.volume = alpha;
            } else {
                symbols[i].color = new Color(1, 1, 1, 0);
            }
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        signalSound.volume = 0;
        LeanTween.move(gameObject, initialPosition, 0.3f).setOnComplete(onAnthenReturned);
        controller.Lock();
    }
}

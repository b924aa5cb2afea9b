using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level085Plank : MonoBehaviour, IPointerClickHandler
{

    // Chainsaw entity
    public Entity chainsawEntity;
    
    // Sprite renderer
    public SpriteRenderer renderer;

    // Level Controller
    public LevelController controller;
    
    // Variable for audio saw sound
    public AudioClip sawSound;

    // Start is called before the first frame update
    void Start()
    {
        // Start replaces any renderer set in the inspector with the SpriteRenderer on this object.
        renderer = GetComponent<SpriteRenderer>();
    }

    // OnPointerClick
    public void OnPointerClick(PointerEventData eventData) {
        var cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        if (cell != null && cell.GetEntity().Equals(chainsawEntity)) {
            cell.Clean();
            // The collider goes off before the fade, so the saw works only once. The room opens
            // when the one-second fade ends.
            GetComponent<BoxCollider2D>().enabled = false;
            AudioManager.Instance.PlaySound(sawSound);
            renderer.DOFade(0, 1).OnComplete(()=> {
                controller.OpenRoom();
            });
        }
    }
}

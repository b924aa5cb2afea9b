/*
 * A two-step clickable object. The first click swaps to the opened sprite. The second click
 * disables its collider so it cannot be clicked again, then shows the minigame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level106Bo : MonoBehaviour, IPointerClickHandler
{
    public Sprite openedSprite;
    public Level106Minigame minigame;
    private SpriteRenderer _renderer;
    private Collider2D _collider;
    private bool _opened;
    public AudioClip openSound;
    public AudioClip showSound;
	
    private void Awake()
    {
        _renderer = GetComponent<SpriteRenderer>();
        _collider = GetComponent<Collider2D>();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // _opened never goes back to false, so only the very first click reaches this branch.
        if (!_opened)
        {
            _opened = true;
            _renderer.sprite = openedSprite;
            AudioManager.Instance.PlaySound(openSound);
        }
        else
        {
            _collider.enabled = false;
            minigame.Show();
            AudioManager.Instance.PlaySound(showSound);
        }
    }
}

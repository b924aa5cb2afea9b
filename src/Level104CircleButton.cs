/*
 * A tappable circle that cycles through the colors sprites and reports whether it shows the color
 * it started with. Awake stores the index of the starting sprite as the required color and then
 * shows a random color, which may equal the required one. Each click moves one step forward,
 * wrapping to index 0, and asks the controller to recheck every circle.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level104CircleButton : MonoBehaviour, IPointerClickHandler
{
    public Level104Controller controller;
    public Sprite[] colors;
    private int _currentColorId;
    private int _requiredColorId;
    private SpriteRenderer _spriteRenderer;
    public AudioClip tapSound;
	
    private void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();

        // If the starting sprite is not in colors, both ids keep their default of 0.
        for (int i = 0; i < colors.Length; i++)
        {
            if (_spriteRenderer.sprite.Equals(colors[i]))
            {
                _currentColorId = i;
                _requiredColorId = i;
                break;
            }
        }
        Shuffle();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        _currentColorId++;
        if (_currentColorId >= colors.Length)
        {
            _currentColorId = 0;
        }
        _spriteRenderer.sprite = colors[_currentColorId];
        AudioManager.Instance.PlaySound(tapSound);
        controller.Check();
    }

    public bool Valid()
    {
        return _requiredColorId == _currentColorId;
    }

    private void Shuffle()
	{
		_currentColorId = Random.Range(0, colors.Length);
		_spriteRenderer.sprite = colors[_currentColorId];
	}
}

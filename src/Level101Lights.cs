/*
 * Runs a tracing puzzle over the lights. Each light the finger passes within 0.5 units of must
 * have the next type in the cycle Red, Blue, Green, Orange. A correct light flies to the ball and
 * advances the required type. Touching a wrong type after at least one pick plays an error sound
 * and resets the puzzle, and so does lifting the finger. Eight correct picks in a row, which is
 * two full cycles, open the room and switch the puzzle off.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level101Lights : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{ 
    #region SERIALIZABLE PROPERTIES

    public LevelController controller;
    public Level101Light[] lights;
    public AudioClip spellSound;
    public AudioClip pickSound;
    public AudioClip errorSound;
    
    #endregion
    #region PRIVATE FIELDS

    /// <summary>
    /// Starts at the enum default, Red, and is set back to Red on every reset.
    /// </summary>
    private Level101Light.Type _requiredType;
    private int _ballsActivated;
    
    private Collider2D _collider;

    #endregion
    #region MONOBEHAUIOUR METHODS

    private void Awake()
    {
        _collider = GetComponent<Collider2D>();
    }

    #endregion
    #region EVENT HANDLERS

    void IDragHandler.OnDrag(PointerEventData eventData)
    {
        UpdateBallz(Camera.main.ScreenToWorldPoint(eventData.position));
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        UpdateBallz(Camera.main.ScreenToWorldPoint(eventData.position));
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        Reset();
    }
    
    #endregion
    #region PRIVATE METHODS

    private void UpdateBallz(Vector2 position)
    {
        for (int i = 0; i < lights.Length; i++)
        {
            // Lights that are already active are skipped, so dragging back over a picked light
            // does nothing.
            if (lights[i].Distance(position) < 0.5f && !lights[i].Activated())
            {
                if (lights[i].type == _requiredType)
                {
                    AudioManager.Instance.PlaySound(pickSound);
                    lights[i].Activate();
                    _ballsActivated++;
                    // Steps through the four types with wraparound: Orange (3) + 1 = 4, and
                    // Repeat(4, 4) gives 0, which is Red.
                    _requiredType = (Level101Light.Type) Mathf.Repeat((int)_requiredType + 1, 4);
                    if (_ballsActivated >= 8)
                    {
                        // Disabling the component turns the pointer-up call to Reset into a no-op,
                        // so the placed lights stay on the ball after a win.
                        this.enabled = false;
                        AudioManager.Instance.PlaySound(spellSound);
                        controller.OpenRoom();
                        _collider.enabled = false;
                    }
                }
                else
                {
                    // A wrong type before any pick is ignored, so the player can brush other
                    // lights while looking for the first red one.
                    if (_ballsActivated > 0)
                    {
                        AudioManager.Instance.PlaySound(errorSound);
                        Reset();
                    }
                }
            }
        }
    }

    public void Reset()
    {
        if (this.enabled)
        {
            _ballsActivated = 0;
            _requiredType = Level101Light.Type.Red;
            for (int i = 0; i < lights.Length; i++)
            {
                lights[i].Reset();
            }
        }
    }
    
    #endregion
}

/*
 * Handles the wheel slot in two steps. A click with the wheel item selected consumes the item and
 * fades the wheel in. A later click turns the wheel and raises the chain, but only after the chain
 * reports that it is linked. Clicks before linking, or with another item selected, do nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level121WheelController : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private Entity _wheelEntity;

    [SerializeField]
    private SpriteRenderer _wheelRenderer;

    [SerializeField]
    private Transform _wheelTransform;

    [SerializeField]
    private Level121Chain _chainController;

    private bool _placed;

    private bool _rotaionReady;

    void Start()
    {
        _chainController.OnChainsLinked(delegate
        {
            _rotaionReady = true;
        });
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!_placed)
        {
            Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

            if (cell != null && cell.GetEntity().Equals(_wheelEntity))
            {
                cell.Clean();
                _wheelRenderer.enabled = true;
                _wheelRenderer.DOFade(1, 0.5f).OnComplete(delegate
                {
                    // Placement counts only after the 0.5 s fade, so a click during the fade is
                    // treated as another placement attempt.
                    _placed = true;
                });
            }
        } 
        else if (_rotaionReady)
        {
            // Unity sends no pointer events to a disabled component, so the wheel turns once.
            enabled = false;
            _wheelTransform.DOPunchRotation(new Vector3(0, 0, 30), 1, 2, 1);
            _chainController.RaiseChain();
        }
    }
}

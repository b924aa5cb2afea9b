/*
 * Clicking the barrel while the crowbar is the selected inventory item shakes the barrel sideways
 * and consumes the crowbar. Once the shake ends, it shows the hole and the wheel object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class Level121Barrel : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private Entity _crowbarEntity;

    [SerializeField]
    private SpriteRenderer _holeRenderer;

    [SerializeField]
    private Transform _barrelTransform;

    [SerializeField]
    private GameObject _wheelObject;

    [SerializeField]
    private AudioClip _breakClip;

    public void OnPointerClick(PointerEventData eventData)
    {
        Cell cell = GameManager.Instance.GetInventoryController().FindSelectedCell();

        if (cell != null && cell.GetEntity().Equals(_crowbarEntity))
        {
            _barrelTransform.DOPunchPosition(new Vector3(0.1f, 0, 0), 0.3f).OnComplete(() =>
            {
                _holeRenderer.enabled = true;
                _wheelObject.SetActive(true);
            });
            // The item is cleaned from its cell at once, before the 0.3 s shake finishes.
            cell.Clean();
            AudioManager.Instance.PlaySound(_breakClip);
        }
    }
}

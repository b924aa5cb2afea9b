/*
 * Lets a click on the cover either move the selected torch from the inventory into this handler's
 * side of an empty cover or, when the cover shows this handler's side, push the torch out at the
 * click point and return the cover to empty.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Level111TorchHandler : MonoBehaviour, IPointerClickHandler
{
    public Level111Cover cover;
    public Level111Cover.State.Name stateName;

    public Entity torch;

    Vector3 _clickPosition;

    #region IPointerClickHandler

    public void OnPointerClick(PointerEventData eventData)
    {
        // Stored so HandleTapState can place the torch where the click landed.
        _clickPosition = eventData.pointerCurrentRaycast.worldPosition;
        switch (cover.GetState().name)
        {
            case Level111Cover.State.Name.Empty:
                HandleTapStateEmpty();
                break;
            case Level111Cover.State.Name.Left:
                HandleTapState(Level111Cover.State.Name.Left);
                break;
            case Level111Cover.State.Name.Right:
                HandleTapState(Level111Cover.State.Name.Right);
                break;
        }
    }

    void HandleTapStateEmpty()
    {
        var cell = GameManager.Instance.GetInventoryController().FindSelectedCell();
        // Only a selected inventory cell holding this handler's torch entity counts; anything else
        // leaves the cover as it is.
        if (cell != null && cell.GetEntity().Equals(torch))
        {
            cell.SetEntity(null);
            cell.Clean();
            ResetTorch();
            cover.SwitchState(stateName);
        }
    }

    void HandleTapState(Level111Cover.State.Name state)
    {
        if (stateName == state)
        {
            torch.transform.position = _clickPosition;
            torch.Push();
            cover.SwitchState(Level111Cover.State.Name.Empty);
        }
    }

    /// <summary>
    /// Parents the torch to the cover and parks it five units to the cover's local left.
    /// </summary>
    void ResetTorch()
    {
        torch.transform.SetParent(cover.transform);
        torch.transform.localPosition = Vector3.left * 5;
    }

    #endregion
}

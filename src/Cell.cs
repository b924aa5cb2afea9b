/*
 * An inventory slot that holds at most one Entity and uses a Toggle to show selection. Clicking a
 * filled, unselected cell combines it with the selected cell's entity when that entity lists this
 * one as a partner. Both cells are cleared and the combine result is pushed into the inventory.
 * Otherwise the click moves the selection to this cell, and clicking a selected cell unselects it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Cell : MonoBehaviour, IPointerClickHandler
{
    private AudioManager audioManager;
    public AudioClip cleanupSound;

    private GameManager gameManager;
    private Toggle toggle;

    private Entity entity;

    private void Start()
    {
        // This needs an object named GameManager that carries both the GameManager and
        // AudioManager components.
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        audioManager = GameObject.Find("GameManager").GetComponent<AudioManager>();
        toggle = GetComponent<Toggle>();
    }

    public Entity GetEntity()
    {
        return entity;
    }

    public void SetEntity(Entity targetEntity)
    {
        entity = targetEntity;
    }

    public bool isEmpty()
    {
        return entity == null;
    }

    public Toggle GetToggle()
    {
        return toggle;
    }

    /// <summary>
    /// Clean also works on an empty cell, and the cleanup sound plays either way.
    /// </summary>
    public void Clean()
    {
        if (GetEntity() != null)
        {
            GameObject.Destroy(GetEntity().gameObject);
        }

        SetEntity(null);
        toggle.isOn = false;
        audioManager.PlaySound(cleanupSound);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!toggle.isOn)
        {
            if (!isEmpty())
            {
                var selectedCell = gameManager.GetInventoryController().FindSelectedCell();

                // The null check on GetCombineWith comes first because the base Entity's
                // EqualsCombineWith calls Equals on that value.
                if (selectedCell != null && selectedCell.GetEntity().GetCombineWith() != null &&
                    selectedCell.GetEntity().EqualsCombineWith(this.GetEntity()))
                {
                    // The result is read before Clean runs, because Clean destroys the selected
                    // entity's GameObject.
                    var targetEntity = selectedCell.GetEntity().GetCombineResult();
                    selectedCell.Clean();
                    Clean();
                    // A duration factor of 0 makes the flight take no time.
                    targetEntity.Push(0f);
                }
                else
                {
                    gameManager.GetInventoryController().Deselect();
                    toggle.isOn = true;
                    GetEntity().OnSelect();
                }
            }
        }
        else
        {
            // A selected cell is turned off even when it is empty, but only a held entity gets
            // OnDeselect.
            toggle.isOn = false;
            if (!isEmpty())
            {
                GetEntity().OnDeselect();
            }
        }
    }
}

/*
 * Holds the inventory cells and the level name label. It searches the cells in list order for the
 * first free or first selected one, and returns null when none fits.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryController : MonoBehaviour {
	public List<Cell> cells;

	public Text levelName;
    
	public Cell GetFreeCell(){
		foreach (var cell in cells) {
			if (cell.isEmpty ())
				return cell;
		}
		return null;
	}

    public Cell FindSelectedCell() {
        foreach (var cell in cells) {
            // Empty cells are skipped even when their toggle is on.
            if (!cell.isEmpty() && cell.GetToggle().isOn) {
                return cell;
            }
        }
        return null;
    }

	public void Deselect(){
		foreach (var cell in cells) {
			cell.GetToggle ().isOn = false;
		}
	}

	public void Cleanup(){
		foreach (var cell in cells) {
			// Unlike Deselect, this tolerates cells that have no toggle.
			if (cell.GetToggle () != null) {
				cell.GetToggle ().isOn = false;
			}
			if (!cell.isEmpty()) {
				cell.Clean ();
			}
		}
	}
	public void SetLevelName(string name){
		levelName.text = name;
	}

}

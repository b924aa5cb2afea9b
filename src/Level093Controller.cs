/*
 * Builds a 6×6 grid of cells in Awake and blocks a fixed set of them. After every move it checks
 * whether cells 30, 31 and 32 all hold elements whose object names start with Green, and if so it
 * shrinks and opens the room. Elements read cells in Start and call GetCellByPosition and
 * CheckPuzzle, so Awake has to run first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class Level093Controller : MonoBehaviour {

    public LevelController controller;
    public Level093Cell[] cells;
    public AudioClip tapSound;
    public AudioClip successSound;

    void Awake() {
        cells = new Level093Cell[36];
        for (int i = 0 ; i < cells.Length ; i++) {
            cells[i] = new Level093Cell();
            cells[i].id = i;
            // Row-major layout with 0.8 units between cells. For example, i = 14 gives y = 2, x =
            // 2 and position (-0.4, -0.4).
            cells[i].y = i / 6;
            cells[i].x = i - cells[i].y * 6;
            cells[i].posX = cells[i].x * 0.8f - 2;
            cells[i].posY = cells[i].y * 0.8f - 2;
            cells[i].locked = false;
        }
        // MoveToCell refuses these cells. SetCell does not check locked, so an element placed
        // through defaultCellId can still sit on one.
        cells[1].locked = true;
        cells[2].locked = true;
        cells[3].locked = true;
        cells[4].locked = true;
        cells[12].locked = true;
        cells[13].locked = true;
        cells[15].locked = true;
        cells[17].locked = true;
        cells[23].locked = true;
        cells[24].locked = true;
        cells[25].locked = true;
        cells[26].locked = true;
        cells[27].locked = true;
        cells[29].locked = true;
    }

    public void CheckPuzzle() {
        AudioManager.Instance.PlaySound(tapSound);
        // Cells 30 to 32 are the first three columns of the row with y = 5.
        if (cells[30].element != null &&  cells[30].element.gameObject.name.StartsWith("Green") &&
        cells[31].element != null &&  cells[31].element.gameObject.name.StartsWith("Green") &&
        cells[32].element != null &&  cells[32].element.gameObject.name.StartsWith("Green")) {
            AudioManager.Instance.PlaySound(successSound);
            gameObject.transform.DOScale(0, 1).OnComplete(() => {
                controller.OpenRoom();
            });
         }
    }

    public Level093Cell GetCellByPosition(int x, int y) {
        // Coordinates outside the grid return null, which MoveToCell treats as a refused move.
        if (x < 6 && y < 6 && x >= 0 && y >= 0) {
            return cells[y * 6 + x];
        }
        return null;
    }
}

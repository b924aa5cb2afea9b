/*
 * Runs a sliding-tile puzzle on a 4x4 grid stored row by row in cells, where the one entry with no
 * GameObject is the gap. A tap locks input and finds the tapped tile. MoveCell swaps that tile
 * with an adjacent gap in the array, and DragCell tweens it to the position of its new index. When
 * the tween ends, input is unlocked and CheckPuzzle tests whether every entry sits at its
 * requiredId. If so, input stays locked, the field shrinks and the room opens.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;

public class Level065Controller : MonoBehaviour
{
	[Serializable]
	public struct Cell
	{
		public GameObject cellGameObject;
		public int requiredId;
	}

	public struct IntVector2
	{
		public int x;
		public int y;
	}

	/// <summary>
	/// Set while a tap is being handled or a tile is moving; taps that arrive while it is set are
	/// ignored.
	/// </summary>
	private bool cellsLocked;
	private const int MATRIX_WIDTH = 4;
	private const int MATRIX_HEIGHT = 4;
	private GameObject cellGameObject;

	public Cell[] cells;
	public LevelController controller;
	public Transform field;
	public AudioClip tapSound;
	public AudioClip successSound;

	void Start()
	{
		cellsLocked = false;

		for (int i=0; i<cells.Length; i++)
		{
			if(cells[i].cellGameObject != null)
			{
				DragCell(cells[i], true);
			}
		}
	}

	int FindEmptyCellId()
	{
		for(int i=0; i<cells.Length; i++)
		{
			if(cells[i].cellGameObject == null)
			{
				return i;
			}
		}
		return -1;
	}

	public IntVector2 CellIdToMatrixCoordinates(int id)
	{
		IntVector2 coordinates = new IntVector2();
		// Example: id 6 gives y = 6 / 4 = 1 and x = 6 - 4 = 2.
		coordinates.y = id / MATRIX_WIDTH;
		coordinates.x = id - coordinates.y * MATRIX_WIDTH;
		return coordinates;
	}

	public int CellMatrixCoordinatesToId(IntVector2 coordinates)
	{
		return coordinates.y * MATRIX_WIDTH + coordinates.x;
	}

	public Cell GetCellByCoordinates(int x, int y)
	{
		return cells[y * MATRIX_WIDTH + x];
	}

	public void MoveCell(Cell targetCell)
	{
		int targetCellId = GetCellId(targetCell);
		IntVector2 targetCoordinates = CellIdToMatrixCoordinates(targetCellId);
		int emptyCellId = -1;

		// Neighbours are tried left, right, row above, row below; a tile with no adjacent gap
		// unlocks input and stays put.
		if (targetCoordinates.x > 0 && GetCellByCoordinates(targetCoordinates.x - 1, targetCoordinates.y).cellGameObject == null) //left
		{
			emptyCellId = targetCoordinates.y * MATRIX_WIDTH + targetCoordinates.x - 1;
		}
		else if(targetCoordinates.x < MATRIX_WIDTH - 1 && GetCellByCoordinates(targetCoordinates.x + 1, targetCoordinates.y).cellGameObject == null) //right
		{
			emptyCellId = targetCoordinates.y * MATRIX_WIDTH + targetCoordinates.x + 1;
		}
		else if(targetCoordinates.y > 0 && GetCellByCoordinates(targetCoordinates.x, targetCoordinates.y - 1).cellGameObject == null)
		{
			emptyCellId = (targetCoordinates.y - 1) * MATRIX_WIDTH + targetCoordinates.x;
		}
		else if(targetCoordinates.y < MATRIX_HEIGHT - 1 && GetCellByCoordinates(targetCoordinates.x, targetCoordinates.y + 1).cellGameObject == null)
		{
			emptyCellId = (targetCoordinates.y + 1) * MATRIX_WIDTH + targetCoordinates.x;
		}
		else
		{
			cellsLocked = false;
			return;
		}

		//Swap cells
		Cell c = cells[emptyCellId];
		cells[emptyCellId] = cells[targetCellId];
		cells[targetCellId] = c;

		// After the swap cells[emptyCellId] holds the tapped tile, so DragCell finds it at its new
		// index.
		DragCell(cells[emptyCellId], false);
	}

	void DragCell(Cell cell, bool instant)
	{
		int cellId = GetCellId(cell);
		IntVector2 coordinates = CellIdToMatrixCoordinates(cellId);
		// Tiles are 0.81 apart and centred on the field: x runs from -1.215 at column 0 to 1.215
		// at column 3, and y from 1.215 at row 0 down to -1.215 at row 3.
		Vector3 position = new Vector3
			(
				coordinates.x * 0.81f - 1.215f,
				(MATRIX_HEIGHT - coordinates.y) * 0.81f - 2.025f,
				-0.1f
			);
		if (instant)
		{
			cell.cellGameObject.transform.localPosition = position;
			cellsLocked = false;
		}
		else
		{
			cell.cellGameObject.transform.DOLocalMove(position, 0.3f)
				.OnComplete(() =>
					{
						cellsLocked = false;
                        CheckPuzzle();
					});
		}

	}

	int GetCellId(Cell cell)
	{
		for (int i = 0; i < cells.Length; i++)
		{
			// Cell is a struct, so Equals compares its field values (the GameObject and
			// requiredId) rather than identity.
			if (cells[i].Equals(cell))
			{
				return i;
			}
		}
		return -1;
	}

	public void OnCellTap(BaseEventData eventData)
	{
		if(!cellsLocked)
		{
			AudioManager.Instance.PlaySound(tapSound);

			cellsLocked = true;
			cellGameObject = ((PointerEventData)eventData).pointerPress.gameObject;

			if(cellGameObject != null)
			{
				for(int i=0; i<cells.Length; i++)
				{
					if(cells[i].cellGameObject != null)
					{
						if (cells[i].cellGameObject.Equals(cellGameObject))
						{
							MoveCell(cells[i]);
							return;
						}
					}
				}
			}

			cellsLocked = false;
		}
	}

	public void CheckPuzzle()
	{
		for(int i=0; i<cells.Length; i++)
		{
			// The gap's entry moves with every swap as well, so it too must be back at its
			// requiredId.
			if(cells[i].requiredId != i)
			{
				return;
			}
		}

		cellsLocked = true;
		AudioManager.Instance.PlaySound(successSound);
		field.DOScale(0f, 1f)
			.OnComplete(() => {
				controller.OpenRoom();
			});
	}
}

/*
 * Keeps a 6×6 occupancy grid of sliding blocks and detects the solved state. A block's cellID is a
 * row-major index, so its row is cellID / 6. The mask is rebuilt from scratch from each block's
 * cellID, size and dragDirection, and one block can be left out so its own cells read as free.
 * When the golden block sits at cell 22, the field fades its shadow, slides away and tells the
 * controller to open the room.
 */
using System;
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level120
{
	public class Level120Field : MonoBehaviour
	{
		public static readonly int FIELD_WIDTH = 6;
		public static readonly int FIELD_HEIGHT = 6;
		
		public Level120Block[] blocks;
		
		public Level120Block goldenBlock;

		public Collider2D[] blocksColliders;

		public SpriteRenderer shadowRenderer;

		public LevelController controller;

		public AudioClip _toggleSound, _successSound;

		/// <summary>
		/// Mask of a field [0 - empty, 1 - closed]
		/// </summary>
		private int[] _fieldMask = new int[FIELD_WIDTH * FIELD_HEIGHT];

		#region Mono Behaviour
		
		private void Start()
		{
		}

		#endregion

		/// <summary>
		/// Returns the shared array itself, so the next call to this method or to PerformFieldMask
		/// overwrites the result.
		/// </summary>
		public int[] GetFieldMask(Level120Block exclude)
		{
			PerformFieldMask(exclude);

			return _fieldMask;
		}

		private void FitBlocks()
		{
			for (int i = 0; i < blocks.Length; i++)
			{
				// Row and column come from the row-major index: cellID 22 gives r 3 and c 4, which
				// places the block at (0.714, 0.153).
				int r = blocks[i].cellID / FIELD_HEIGHT;
				int c = blocks[i].cellID - r * FIELD_HEIGHT;

				blocks[i].transform.localPosition = new Vector3(0.51f * c - 1.326f, 0.51f * r - 1.377f, -0.1f);
			}
		}

		public void PerformFieldMask(Level120Block exclude)
		{
			for (int i = 0; i < _fieldMask.Length; i++)
			{
				_fieldMask[i] = 0;
			}

			for (int i = 0; i < blocks.Length; i++)
			{
				if (exclude != null && exclude.Equals(blocks[i])) continue;
				
				_fieldMask[blocks[i].cellID] = 1;

				// A horizontal block of size 2 at cell 13 marks cells 13 and 14, and a vertical
				// one of size 3 there marks 13, 19 and 25. A block set to Both marks only its
				// cellID. Every index must stay within 0–35.
				switch (blocks[i].dragDirection)
				{
					case Level120Drag.Direction.Horizontal:
						for (int j = 0; j < blocks[i].size; j++)
						{
							_fieldMask[blocks[i].cellID + j] = 1;
						}
						break;
					
					case Level120Drag.Direction.Vertical:
						for (int j = 0; j < blocks[i].size; j++)
						{
							_fieldMask[blocks[i].cellID + j * FIELD_HEIGHT] = 1;
						}
						break;
				}
			}
		}

		public void Lock()
		{
			for (int i = 0; i < blocksColliders.Length; i++)
			{
				blocksColliders[i].enabled = false;
			}
		}
		
		public void Unlock()
		{
			for (int i = 0; i < blocksColliders.Length; i++)
			{
				blocksColliders[i].enabled = true;
			}
		}

		public bool Check()
		{
			// Cell 22 is row 3, column 4. Reaching it returns true and starts the exit animation;
			// any other cell returns false and changes nothing.
			if (goldenBlock.cellID == 22)
			{
				shadowRenderer.DOFade(0f, 2f).SetEase(Ease.InBack).OnComplete(() =>
				{
					shadowRenderer.gameObject.SetActive(false);
				});
				
				StartCoroutine(Open());
				
				return true;
			}
			
			return false;
		}

		private IEnumerator Open()
		{
			AudioManager.Instance.PlaySound(_successSound);
			
			yield return new WaitForSeconds(1f);
			
			AudioManager.Instance.PlaySound(_toggleSound);
			
			transform.DOLocalMoveY(5f, 1f).SetEase(Ease.InBack).OnComplete(() =>
			{
				controller.OpenRoom();
			});
		}
	}
}

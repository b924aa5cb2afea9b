/*
 * Moves a target transform with the pointer, clamped to per-axis limits and optionally locked to
 * one axis, and gives subclasses hooks around each pointer event. Pointer down records the tap's
 * world point and the target's starting local position. Every drag then adds the pointer's offset
 * from that tap to the start position, rather than adding up frame-to-frame deltas. The edge
 * queries compare the target's current local position with the same limits, so callers can tell
 * when it has reached an end.
 */
using Game.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level120
{
	/// <summary>
	/// The drag mechanic.
	/// </summary>
	public abstract class Level120Drag : CacheBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
	{
		/// <summary>
		/// TThe drag limit.
		/// </summary>
		public Vector2 verticalLimits, horizontalLimits;
		
		/// <summary>
		/// The drag target.
		/// </summary>
		public Transform dragTarget;

		/// <summary>
		/// The drag direction.
		/// </summary>
		public Direction dragDirection;
		
		/// <summary>
		/// The tap position.
		/// </summary>
		protected Vector3 _tapPosition;
		
		/// <summary>
		/// The target's default position.
		/// </summary>
		protected Vector3 _targetInitialPosition, _dragPosition, _targetPosition, _previousPosition;

		/// <summary>
		/// The camera.
		/// </summary>
		private Camera _camera;

		public enum Direction
		{
			Vertical,
			Horizontal,
			Both
		}
		
		public enum Position
		{
			Left,
			Right,
			Top,
			Bottom,
			Middle
		}

		/// <summary>
		/// Tolerance for the edge queries: with horizontal limits (-1, 1) and 0.1, an x of -0.95
		/// counts as Left and an x of 0.92 counts as Right.
		/// </summary>
		public float deltaPosition = 0.1f;
		
		public string onDragSound;
		
		public float dragSoundSpeedMultiply = 20f;
		
		#region Mono Behaviour

		/// <inheritdoc cref="Start"/>
		public override void Start()
		{
			base.Start();

			// Cached once and used by both pointer handlers to convert screen positions, so a main
			// camera must exist when Start runs.
			_camera = Camera.main;

			_targetPosition = new Vector3();
		}
		
		/// <inheritdoc cref="OnDisable"/>
		public override void OnDisable()
		{

		}

		#endregion

		#region Event System
		
		/// <inheritdoc cref="OnPointerDown"/>
		public void OnPointerDown(PointerEventData eventData)
		{
			// Runs before the start values are captured, so an override that moves the target
			// shifts the drag origin; OnPointerDownLateEvent runs after the capture and can read
			// them.
			OnPointerDownEvent();

			_tapPosition = _camera.ScreenToWorldPoint(eventData.position);
			
			_targetInitialPosition = dragTarget.localPosition;
			_previousPosition = dragTarget.position;
			
			OnPointerDownLateEvent();
		}

		/// <inheritdoc cref="OnDrag"/>
		public void OnDrag(PointerEventData eventData)
		{
			_dragPosition = _camera.ScreenToWorldPoint(eventData.position);

			// The tap offset is added to the start position and then clamped: start x 0.2, tap x 1
			// and pointer x 2 give 1.2, which limits (-1, 1) cut to 1.
			_targetPosition.x = Mathf.Clamp(_targetInitialPosition.x + _dragPosition.x - _tapPosition.x, horizontalLimits.x,
				horizontalLimits.y);
			
			_targetPosition.y = Mathf.Clamp(_targetInitialPosition.y + _dragPosition.y - _tapPosition.y, verticalLimits.x,
				verticalLimits.y);

			_targetPosition.z = _targetInitialPosition.z;
			
			// The locked axis is reset after clamping, so a single-axis drag keeps its start value
			// even when that value lies outside the limits; Both keeps both clamped values.
			switch (dragDirection)
			{
				case Direction.Vertical:
					_targetPosition.x = _targetInitialPosition.x;
					break;
				
				case Direction.Horizontal:
					_targetPosition.y = _targetInitialPosition.y;
					break;
			}
			
			dragTarget.localPosition = _targetPosition;
			
			OnDragEvent();
		}
		
		public Position GetHorizontalPosition()
		{
			Position position = Position.Middle;

			// Left is tested first, so if the limits are closer than twice deltaPosition, a
			// position near both ends reports Left.
			if (dragTarget.localPosition.x <= horizontalLimits.x + deltaPosition)
			{
				position = Position.Left;
			}
			else if (dragTarget.localPosition.x >= horizontalLimits.y - deltaPosition)
			{
				position = Position.Right;
			}
			
			return position;
		}
		
		public Position GetVerticalPosition()
		{
			Position position = Position.Middle;

			if (dragTarget.localPosition.y <= verticalLimits.x + deltaPosition)
			{
				position = Position.Bottom;
			}
			else if (dragTarget.localPosition.y >= verticalLimits.y - deltaPosition)
			{
				position = Position.Top;
			}
			
			return position;
		}

		/// <inheritdoc cref="OnPointerUp"/>
		void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
		{
			OnPointerUpEvent();
		}
		
		/// <inheritdoc cref="OnPointerUpEvent"/>
		public virtual void OnPointerUpEvent()
		{
				
		}

		/// <inheritdoc cref="OnPointerDownEvent"/>
		public virtual void OnPointerDownEvent()
		{
				
		}

		/// <inheritdoc cref="OnPointerDownLateEvent"/>
		public virtual void OnPointerDownLateEvent()
		{
				
		}

		/// <inheritdoc cref="OnDragEvent"/>
		public virtual void OnDragEvent()
		{
				
		}

		#endregion
	}
}

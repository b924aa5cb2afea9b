/*
 * A tappable cell in a pair-matching puzzle. A tap disables its collider and fades it in; when the
 * fade ends it reports to the controller. The controller then either applies it, tinting it green,
 * marking it activated and asking for a puzzle check, or deactivates it, fading it out and
 * re-enabling its collider.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level118
{
    public class Level118Cell : MonoBehaviour, IPointerClickHandler
    {
        private SpriteRenderer _renderer;
        private Collider2D _collider;
        private bool _activated;
        /// <summary>
        /// The alpha of 160 out of 255 leaves the green tint partly see-through.
        /// </summary>
        private static Color32 greenColor = new Color32(65, 150, 31, 160);

        public Level118Controller controller;
        public Level118Cell linkedCell;

        private void Start()
        {
            _renderer = GetComponent<SpriteRenderer>();
            _collider = GetComponent<Collider2D>();
        }

        public void Disable()
        {
            _collider.enabled = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _renderer.DOKill();
            // Disabling the collider before the fade stops a second tap on the same cell from
            // reporting it twice.
            _collider.enabled = false;
            _renderer.DOFade(1f, 0.2f).OnComplete(OnFadeComplete);
        }

        private void OnFadeComplete()
        {
            controller.ActivateCell(this);
        }

        public void Apply()
        {
            _renderer.DOKill();
            _activated = true;
            _renderer.DOColor(greenColor, 0.5f).OnComplete(() => controller.CheckPuzzle());
        }

        public void Deactivate()
        {
            _renderer.DOKill();
            _activated = false;
            // The collider comes back only after the fade-out ends, so the cell cannot be tapped
            // while it is still fading.
            _renderer.DOFade(0f, 0.2f).OnComplete(() => _collider.enabled = true);
        }

        public bool Activated()
        {
            return _activated;
        }
    }
}

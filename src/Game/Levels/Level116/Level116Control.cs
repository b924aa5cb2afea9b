/*
 * Pours from a source bottle into a destination bottle when clicked, moving as much as the
 * destination can hold. It acts only while the controller reports that no bottle is animating. It
 * plays a tap sound and pulses its own scale, and the destination's callback asks the controller
 * to check the solution once its fill animation ends.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level116
{
    public class Level116Control : CacheBehaviour, IPointerClickHandler
    {
        public Level116Bottle bottleSrc;
        public Level116Bottle bottleDst;
        public Level116Controller controller;
        public AudioClip tapSound;

        private Vector3 toggleScale = new Vector3(1.5f, 1.5f, 1f);

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (controller.Ready())
            {
                AudioManager.Instance.PlaySound(tapSound);
                // Stops any earlier scale tween so the pulse starts again from the current scale.
                _transform.DOKill();
                _transform.DOScale(toggleScale, 0.2f);
                // Moves the smaller of the source's power and the destination's free space; a
                // destination of capacity 5 holding 3 with a source holding 4 moves 2, leaving 2
                // and 5.
                int freeSpace = bottleDst.GetFreeSpace();
                int power = bottleSrc.GetPower();
                int amount = 0;
                if (freeSpace < power)
                {
                    amount = freeSpace;
                }
                else
                {
                    amount = power;
                }
                bottleSrc.SetPower(bottleSrc.GetPower() - amount, null);
                bottleDst.SetPower(bottleDst.GetPower() + amount, () => controller.Check());
                // Shrinks back to normal size after a 0.3 s delay.
                _transform.DOScale(Vector3.one, 0.5f).SetDelay(0.3f);
            }
        }
    }

}

/*
 * Holds the bottle puzzle's state. On Awake it fills one bottle to 8. Ready is false while any
 * bottle in the list is animating, and Check opens the room only when every bottle's power equals
 * the value at the same index in requiredPower.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level116
{
    public class Level116Controller : CacheBehaviour
    {

        [SerializeField]
        private AudioClip _successSound;

        [SerializeField]
        private AudioClip _toggleSound;

        public Level116Bottle bottle;
        public Level116Bottle[] bottles;
        public int[] requiredPower;

        public LevelController controller;

        public override void Awake()
        {
            base.Awake();
            // Starts the fill animation at load, with no callback.
            bottle.SetPower(8, null);
        }

        public bool Ready()
        {
            for (int i = 0; i < bottles.Length; i++)
            {
                if (bottles[i].Locked())
                {
                    return false;
                }
            }
            return true;
        }

        public void Check()
        {
            for (int i = 0; i < bottles.Length; i++)
            {
                // requiredPower is read by the same index as bottles, so it needs at least as many
                // entries; the first mismatch ends the check without any effect.
                if (bottles[i].GetPower() != requiredPower[i])
                {
                    return;
                }
            }
            Hide();
        }

        private void Hide()
        {
            AudioManager.Instance.PlaySound(_successSound);
            controller.OpenRoom();
        }
    }
}

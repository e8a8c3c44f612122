using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// Something the player can control or hurt: a pedestrian or a vehicle of some kind.
    /// </summary>
    public class GenericControllable : GenericObject
    {
        public enum cControllableType
        {
            none,
            pedestrian,
            car,
            motorcycle,
            plane,
            helicopter
        }

        public cControllableType controllableType;
        public bool alive = true;

        public bool GetAlive()
        {
            return alive;
        }

        /// <summary>
        /// Reports damage: the object is switched off, which the blast missions count as destroyed.
        /// </summary>
        public virtual void DisableOnDamage()
        {
            gameObject.SetActive(false);
        }
    }
}

/*
 * Swaps a damaged controllable for a spawned wreck once per enable. The flag, cleared in OnEnable,
 * blocks later damage calls, so each enabled lifetime spawns at most one wreck and calls the base
 * disable once.
 */
using CRPC;
using UnityEngine;

namespace CRPC
{
    public class BlastObj : GenericControllable
    {
        [SerializeField]
        private Transform m_DamagedObj;

        private bool m_IsDamageObjSpawned;

        private void OnEnable()
        {
            m_IsDamageObjSpawned = false;
        }

        public override void DisableOnDamage()
        {
            if (m_IsDamageObjSpawned == false)
            {
                m_IsDamageObjSpawned = true;
                if (m_DamagedObj)
                    m_DamagedObj.Spawn(transform.position, transform.rotation);
                base.DisableOnDamage();
            }
        }
    }
}

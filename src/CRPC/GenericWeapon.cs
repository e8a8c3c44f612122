using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// A weapon of the pedestrian: its name, price and stats as the gun store shows them.
    /// </summary>
    public class GenericWeapon : MonoBehaviour
    {
        public string gunName;
        public int price;
        public float damage;
        public float accuracy;
        public bool isUnlocked;
    }
}

using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// Base of the objects the missions point at. Its indicator (where it has one) is shown while
    /// forced on, hidden while forced off (off wins), else left as the scene set it.
    /// </summary>
    public class GenericObject : MonoBehaviour
    {
        [HideInInspector]
        public bool IndicatorForcedToDisable;
        [HideInInspector]
        public bool IndicatorForcedToEnable;

        [SerializeField]
        private GameObject indicator;

        private void Update()
        {
            if (indicator)
            {
                if (IndicatorForcedToDisable)
                {
                    indicator.SetActive(false);
                }
                else if (IndicatorForcedToEnable)
                {
                    indicator.SetActive(true);
                }
            }
        }
    }
}

using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// Reports mission events; with no analytics service here it logs them.
    /// </summary>
    public class AnalyticsManager : MonoBehaviour
    {
        public static AnalyticsManager Instance;

        private void Awake()
        {
            Instance = this;
        }

        public void OnMissionStarted(int index)
        {
            Debug.Log("Analytics: mission " + index + " started");
        }

        public void OnMissionOver(int index)
        {
            Debug.Log("Analytics: mission " + index + " over");
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// The minimap's special marks: an icon per object that follows it while the object is active
    /// and its indicator is not forced off.
    /// </summary>
    public class MiniMapManager : MonoBehaviour
    {
        public static MiniMapManager MINIMAP_MANAGER;

        [SerializeField]
        private GameObject m_IconPrefab;

        private List<GenericObject> m_MarkedObjects = new List<GenericObject>();
        private List<GameObject> m_Icons = new List<GameObject>();

        private void Awake()
        {
            MINIMAP_MANAGER = this;
        }

        public void AddSpecialPlayerIndicator(GenericObject obj)
        {
            m_MarkedObjects.Add(obj);
            m_Icons.Add(Instantiate(m_IconPrefab));
        }

        private void Update()
        {
            for (int i = 0; i < m_MarkedObjects.Count; i++)
            {
                m_Icons[i].transform.position = m_MarkedObjects[i].transform.position;
                m_Icons[i].SetActive(m_MarkedObjects[i].gameObject.activeInHierarchy && !m_MarkedObjects[i].IndicatorForcedToDisable);
            }
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// The control points of a spline; nothing here evaluates it.
    /// </summary>
    public class GenericSplineFunction
    {
        private readonly List<Vector3> m_Points = new List<Vector3>();

        /// <summary>
        /// last marks the final point.
        /// </summary>
        public void AddPoint(Vector3 point, bool last)
        {
            m_Points.Add(point);
        }
    }
}

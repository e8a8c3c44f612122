using UnityEngine;

namespace CRPC
{
    /// <summary>
    /// Shared constants.
    /// </summary>
    public static class BasicDefines
    {
        /// <summary>
        /// A position far from any playable place, where hidden mission markers are sent.
        /// </summary>
        public static readonly Vector3 TOO_FAR_POSITION = new Vector3(100000.0f, 0.0f, 100000.0f);
    }
}

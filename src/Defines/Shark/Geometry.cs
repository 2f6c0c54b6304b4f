using UnityEngine;

namespace Shark
{
    public static class Geometry
    {
        /// <summary>
        /// The turn, in radians, from direction (fX1, fZ1) to direction (fX2, fZ2) on the ground
        /// plane: positive when it turns the way the y rotation grows (clockwise seen from above),
        /// between -PI and PI.
        /// </summary>
        public static float GetRotateAngle(float fX1, float fZ1, float fX2, float fZ2)
        {
            float fAngle = Mathf.Atan2(fX2, fZ2) - Mathf.Atan2(fX1, fZ1);
            if (fAngle > Mathf.PI)
            {
                fAngle -= 2 * Mathf.PI;
            }
            else if (fAngle <= -Mathf.PI)
            {
                fAngle += 2 * Mathf.PI;
            }
            return fAngle;
        }
    }
}

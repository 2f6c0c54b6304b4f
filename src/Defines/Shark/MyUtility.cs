using UnityEngine;

namespace Shark
{
    public static class MyUtility
    {
        /// <summary>
        /// The combat power that nValue of attribute nAttrId adds: the value times the attribute's
        /// power ratio (Tab_AttrPowerBase); 0 for an attribute with no ratio.
        /// </summary>
        public static float CalcCombatPowerByAdd(int nValue, int nAttrId)
        {
            Tab_AttrPowerBase attrPower = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(nAttrId);
            if (attrPower == null)
            {
                return 0f;
            }
            return nValue * attrPower.Ratio;
        }

        /// <summary>
        /// Distance on the ground plane (x and z).
        /// </summary>
        public static float GetDistance2D(Vector3 vPosA, Vector3 vPosB)
        {
            float fX = vPosA.x - vPosB.x;
            float fZ = vPosA.z - vPosB.z;
            return Mathf.Sqrt(fX * fX + fZ * fZ);
        }

        /// <summary>
        /// A name of letters and digits only (any script) can be used; spaces, control characters,
        /// punctuation and symbols cannot.
        /// </summary>
        public static EChangeNameResule CanUseName(string strName)
        {
            if (string.IsNullOrEmpty(strName))
            {
                return EChangeNameResule.Empty;
            }
            for (int i = 0; i < strName.Length; i++)
            {
                if (!char.IsLetterOrDigit(strName[i]))
                {
                    return EChangeNameResule.InvalidChar;
                }
            }
            return EChangeNameResule.Can;
        }
    }
}

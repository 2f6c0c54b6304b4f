using UnityEngine;

namespace Shark
{
    /// <summary>
    /// The fly-bus routes: MissionIds[i] is carried by route i, whose stops are BusPos[i]. No mission
    /// of this client has a route, so both lists are empty and missions are accepted on foot.
    /// </summary>
    public static class BusConst
    {
        public static readonly int[] MissionIds = new int[0];
        public static readonly Vector3[][] BusPos = new Vector3[0][];
    }
}

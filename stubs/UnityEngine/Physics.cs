// Stands in for the Unity engine's physics: there are no physical shapes to hit, so every cast
// answers "nothing hit"; colliders and bodies only hold their settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point { get; set; }
        public float distance { get; set; }
        public Collider collider { get; set; }
    }

    public static class Physics
    {
        private static readonly RaycastHit[] s_None = new RaycastHit[0];

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default(RaycastHit);
            return false;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }

        public static RaycastHit[] RaycastAll(Ray ray)
        {
            return s_None;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            return s_None;
        }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
        {
            return s_None;
        }

        public static bool Linecast(Vector3 start, Vector3 end)
        {
            return false;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public struct LayerMask
    {
        private static readonly List<string> s_Names = new List<string>();

        public int value { get; set; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask mask = new LayerMask();
            mask.value = intVal;
            return mask;
        }

        // the engine's own layers, then the project's layers numbered from 8 as the code names them
        private static List<string> Names()
        {
            if (s_Names.Count == 0)
            {
                s_Names.AddRange(new[] { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" });
            }
            return s_Names;
        }

        /// <summary>
        /// an unknown name gets the next free layer (from 8, up to 32 layers in all) and keeps it
        /// for the rest of the run, whereas Unity returns -1 for any name not set up in the
        /// project; so GetMask here never drops a nonempty name
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            List<string> names = Names();
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            int i = names.IndexOf(layerName);
            if (i >= 0)
            {
                return i;
            }
            if (names.Count >= 32)
            {
                return -1;
            }
            names.Add(layerName);
            return names.Count - 1;
        }

        public static string LayerToName(int layer)
        {
            List<string> names = Names();
            return layer >= 0 && layer < names.Count ? names[layer] : "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }
    }

    /// <summary>
    /// derives from Behaviour in this stub, while Unity's Collider derives from Component and
    /// declares its own enabled
    /// </summary>
    public class Collider : Behaviour
    {
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
    }
}

// Stands in for the Unity engine's renderers and cameras: they keep their settings and do the
// projection maths; nothing is drawn (the screen is written as text, see ScreenDump).
using System;

namespace UnityEngine
{
    public enum CameraClearFlags
    {
        Skybox = 1,
        Depth = 3,
    }

    public enum RenderingPath
    {
        UsePlayerSettings = -1,
    }

    public class Renderer : Component
    {
        private Material m_Material;
        private bool m_OwnMaterial;

        public bool enabled { get; set; } = true;
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }

        // the renderer's own copy of its material
        public Material material
        {
            get
            {
                if (!m_OwnMaterial && m_Material != null)
                {
                    m_Material = new Material(m_Material);
                    m_OwnMaterial = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                m_OwnMaterial = false;
            }
        }
    }

    // the project's sorting layers (its settings are not here): 32 layers
    public struct SortingLayer
    {
        public int id { get; private set; }

        /// <summary>
        /// ids here are simply 0 to 31, whereas Unity returns only the sorting layers defined in
        /// the project, each with its own unique id rather than its index
        /// </summary>
        public static SortingLayer[] layers
        {
            get
            {
                SortingLayer[] all = new SortingLayer[32];
                for (int i = 0; i < all.Length; i++)
                {
                    all[i].id = i;
                }
                return all;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (GameObject go in SceneRoots.AllActiveObjects())
                {
                    if (go.tag == "MainCamera")
                    {
                        Camera c = go.GetComponent<Camera>();
                        if (c != null && c.enabled)
                        {
                            return c;
                        }
                    }
                }
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float depth { get; set; }
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = new Color(0.19f, 0.3f, 0.47f, 0f);
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;
        public RenderTexture targetTexture { get; set; }
        public bool allowHDR { get; set; }
        public bool allowMSAA { get; set; }
        public bool useOcclusionCulling { get; set; } = true;
        private int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        private int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
        public float aspect { get { return pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f; } }

        // camera space: x right, y up, z forward (distance in front of the camera)
        private Vector3 ToCamera(Vector3 world)
        {
            return Quaternion.Inverse(transform.rotation) * (world - transform.position);
        }

        private Vector3 FromCamera(Vector3 local)
        {
            return transform.position + transform.rotation * local;
        }

        // half the view's height and width at distance 1 (perspective) or in all (orthographic)
        private Vector2 HalfView()
        {
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 c = ToCamera(position);
            Vector2 half = HalfView();
            float d = orthographic ? 1f : c.z;
            if (d == 0f)
            {
                d = 1E-06f;
            }
            return new Vector3((c.x / (d * half.x) + 1f) * 0.5f, (c.y / (d * half.y) + 1f) * 0.5f, c.z);
        }

        /// <summary>
        /// private here, as are ScreenToViewportPoint and the pixel sizes, while Unity's Camera
        /// exposes them publicly
        /// </summary>
        private Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfView();
            float d = orthographic ? 1f : position.z;
            Vector3 c = new Vector3((position.x * 2f - 1f) * half.x * d, (position.y * 2f - 1f) * half.y * d, position.z);
            return FromCamera(c);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(ScreenToViewportPoint(position));
        }

        private Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 v = ScreenToViewportPoint(position);
            if (orthographic)
            {
                Vector3 origin = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
                return new Ray(origin, transform.forward);
            }
            Vector3 near = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
            // a perspective ray starts at the camera's position here, while Unity's ray starts on
            // the near clip plane with the same direction
            return new Ray(transform.position, near - transform.position);
        }
    }
}

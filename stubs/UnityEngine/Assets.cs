// Stands in for the Unity engine's art assets: textures, materials, shaders, fonts and text. No
// art ships with the project, so these only hold their names and settings.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum FilterMode
    {
        Bilinear = 1,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
    }

    public enum RenderTextureFormat
    {
        ARGB32 = 0,
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; }
        public int anisoLevel { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
        // a blank one standing for a missing asset
        private RenderTexture()
        {
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
            this.format = format;
        }

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }

        public void Release()
        {
        }
    }

    public class Shader : Object
    {
        public static int globalMaximumLOD { get; set; } = int.MaxValue;
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        internal Material(Material source)
        {
            name = source.name;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
        }

        private Material()
        {
        }

        /// <summary>
        /// This returns true only for names set earlier through this stub's setters, while Unity
        /// answers from the properties of the material's shader.
        /// </summary>
        public bool HasProperty(string propertyName)
        {
            return m_Properties.ContainsKey(propertyName);
        }

        public void SetColor(string propertyName, Color value)
        {
            m_Properties[propertyName] = value;
        }

        public void SetFloat(string propertyName, float value)
        {
            m_Properties[propertyName] = value;
        }

        public void SetVector(string propertyName, Vector4 value)
        {
            m_Properties[propertyName] = value;
        }

        public void SetTexture(string propertyName, Texture value)
        {
            m_Properties[propertyName] = value;
        }
    }

    public struct CharacterInfo
    {
        public int minX;
        public int maxX;
        public int minY;
        public int maxY;
    }

    // a dynamic font that has every character, each glyph a cell of its size
    public class Font : Object
    {
        public int fontSize { get; set; } = 16;

        public void RequestCharactersInTexture(string characters)
        {
        }

        /// <summary>
        /// This always returns true, with a cell half the font size wide below 0x2E80 and full
        /// width above. Unity returns false for characters not yet requested into the font texture.
        /// </summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info)
        {
            info = new CharacterInfo();
            info.minX = 0;
            info.minY = 0;
            info.maxX = ch < 0x2E80 ? fontSize / 2 : fontSize;
            info.maxY = fontSize;
            return true;
        }
    }

    public class TextAsset : Object
    {
        /// <summary>
        /// This always gives no text, while Unity gives the asset's contents.
        /// </summary>
        public string text { get { return ""; } }
    }
}

// Stands in for the Unity engine's asset loading: no art ships with the project, so Resources.Load
// and asset bundle loads give blank placeholders named after the asset (see Placeholders).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Placeholders.MakeAsset(path, typeof(Object));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return Placeholders.MakeAsset(path, systemTypeInstance);
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }

    public sealed class AssetBundleRequest : AsyncOperation
    {
        private readonly Object[] m_Assets;

        internal AssetBundleRequest(Object[] assets)
        {
            m_Assets = assets;
        }

        public Object[] allAssets { get { return (Object[])m_Assets.Clone(); } }
    }

    // a bundle file of art: whatever it is asked for loads as a placeholder
    public sealed class AssetBundle : Object
    {
        private AssetBundle(string name)
        {
            this.name = name;
        }

        public static AssetBundle LoadFromFile(string path)
        {
            return new AssetBundle(Path.GetFileName(path ?? ""));
        }

        public Object LoadAsset(string name)
        {
            return Placeholders.MakeAsset(name, typeof(Object));
        }

        // the bundle's art is not here, so it lists no assets
        public AssetBundleRequest LoadAllAssetsAsync()
        {
            return new AssetBundleRequest(new Object[0]);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            m_Destroyed = true;
        }
    }
}

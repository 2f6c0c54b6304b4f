// Stands in for the Unity editor's asset database: the project's art is not here, so an asset
// loaded by path is a blank placeholder named after it (see UnityEngine's Placeholders).
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor
{
    public static class AssetDatabase
    {
        public static Object LoadAssetAtPath(string assetPath, Type type)
        {
            return Resources.Load(assetPath, type);
        }
    }
}

using UnityEngine;
using Games.GlobeDefine;

namespace Shark
{
    /// <summary>
    /// The cut-scene event that puts the main player's model in place of the sequence's stand-in
    /// (StoryManager.HandleGameSetMainPlayer does the swap): it takes the animations loaded for the
    /// model (the stand-in engine plays none), and hangs the player's wing on the model's wing
    /// point (dummyObj).
    /// </summary>
    public class USGameSetMainPlayer : USEventBase
    {
        // the model's wing point, as the sequence prefab saves it; null when the model has no wing
        public GameObject dummyObj;

        /// <summary>
        /// Puts go and everything below it on the layer.
        /// </summary>
        public static void ChangeLayers(GameObject go, int layer)
        {
            NGUITools.SetLayer(go, layer);
        }

        public void OnLoadAnimation(Object animation, string clipName, int nActionType, GameObject owner)
        {
        }

        /// <summary>
        /// Loads the wing's model (Tab_CharWing.MountModel) under the wing point.
        /// </summary>
        public void SetWing(Tab_CharWing tabCharWing)
        {
            if (dummyObj == null || tabCharWing == null)
            {
                return;
            }
            GameManager.gameManager.ABManager.AddLoadTask(new PrefabLoadTask().CreateOne(tabCharWing.MountModel, OnWingLoad, dummyObj));
        }

        private void OnWingLoad(GameObject wing, object param1, object param2, object param3)
        {
            if (dummyObj == null)
            {
                GameObject.Destroy(wing);
                return;
            }
            Transform trans = wing.transform;
            trans.parent = dummyObj.transform;
            trans.localPosition = Vector3.zero;
            trans.localRotation = Quaternion.identity;
            trans.localScale = Vector3.one;
            ChangeLayers(wing, GameLayer.LayerActionEffect);
        }
    }
}

// Stands in for the Unity engine's scene loading: a scene's own content is art, which is missing,
// so loading a scene (in the next frame, as the engine does) destroys the objects of the scene
// before it, except those kept by DontDestroyOnLoad, and makes the new name the active scene,
// holding what a new scene starts with, a main camera, and as a placeholder the root objects that
// the code looks up in it by name (SceneRoots).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int buildIndex)
        {
            this.buildIndex = buildIndex;
        }

        // scenes are numbered in the order they are first loaded, the first scene 0
        public int buildIndex { get; private set; }
    }

    public static class SceneManager
    {
        private static readonly List<string> s_Scenes = new List<string> { "" };
        private static int s_Active;

        public static Scene GetActiveScene()
        {
            return new Scene(s_Active);
        }

        public static void LoadScene(string sceneName)
        {
            LoadSceneAsync(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            int frame = Time.frameCount;
            bool loaded = false;
            op.m_IsDone = () =>
            {
                if (!loaded && op.allowSceneActivation && Time.frameCount > frame)
                {
                    loaded = true;
                    Switch(sceneName);
                }
                return loaded;
            };
            op.m_Progress = () => loaded ? 1f : 0.9f;
            PlayerLoop.AtFrameStart(() => op.isDone);
            return op;
        }

        private static void Switch(string sceneName)
        {
            foreach (Transform root in SceneRoots.Roots())
            {
                if (!root.gameObject.m_DontDestroyOnLoad)
                {
                    PlayerLoop.DestroyNow(root.gameObject);
                }
            }
            int index = s_Scenes.IndexOf(sceneName);
            if (index < 0)
            {
                s_Scenes.Add(sceneName);
                index = s_Scenes.Count - 1;
            }
            s_Active = index;
            SceneRoots.s_Placeholder = true;
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
        }
    }
}

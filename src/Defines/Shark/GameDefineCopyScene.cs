namespace Shark
{
    public static class GameDefineCopyScene
    {
        /// <summary>
        /// A boss-home scene is one where the boss list (Tab_WorldBoss) places a boss.
        /// </summary>
        public static bool IsBossHomeScene(int nSceneId)
        {
            foreach (Tab_WorldBoss boss in DataInstance<Tab_WorldBoss>.Instance.GetData().Values)
            {
                if (boss.SceneID == nSceneId)
                {
                    return true;
                }
            }
            return false;
        }
    }
}

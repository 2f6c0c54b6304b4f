namespace Shark
{
    /// <summary>
    /// The effect quality in force (high, mid or low), which GameSettingManager sets from the player's
    /// display settings and reads back before changing it. It starts at High.
    /// </summary>
    public class EffectSettingManager
    {
        private static EffectSettingManager s_Instance;

        public static EffectSettingManager Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    s_Instance = new EffectSettingManager();
                }
                return s_Instance;
            }
        }

        public EffectMode CurrentSetting { get; set; } = EffectMode.High;
    }
}

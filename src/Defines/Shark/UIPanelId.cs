namespace Shark
{
    public static class UIPanelId
    {
        public const int DiamondCompoundTrialPanel = 589;
        public const int GameSetPanel = 590;
        public const int PersionPanel = 591;
        public const int SkillPanel = 592;
        public const int HeChengPanel = 593;
        public const int WingPanel = UIInfo.WingPanelUI;
        public const int ZuoJiPanel = 594;
        public const int LingVinPanel = 595;
        public const int EquipPanel = 596;
        public const int ShenWenPanel = 597;
        public const int RealmPanel = 598;
        public const int CardPanel = UIInfo.CardPanel;
        public const int GuildShowAll = 599;
        public const int BloodUpPanel = 600;
        public const int ShenShouPanel = 341;
        public const int GeminateSkillLevelPanel = 601;
        public const int EquipRefinePanel = 602;
        public const int StarSoulPanel = UIInfo.StarSoulUI;
        public const int DiamondCompoundPanel = UIInfo.DiamondCompoundPanel;
        public const int WingRuleSetPanel = 603;
    }
}

/*
 * Panel ids. The literal ones are fixed here. The rest take their values from UIInfo and EUIID
 * constants, so PersionPanel, SkillPanel, WingPanel, ZuoJiPanel and the others always equal those
 * ids and follow them whenever the constants are rebuilt.
 */
namespace Shark
{
    public static class UIPanelId
    {
        public const int DiamondCompoundTrialPanel = 589;
        public const int GameSetPanel = 73;
        /// <summary>
        /// An alias resolves at compile time, so each one needs its source to be a constant as
        /// well.
        /// </summary>
        public const int PersionPanel = UIInfo.MainPlayerPropertyPanel;
        public const int SkillPanel = EUIID.SkillTabCtrlUI;
        public const int HeChengPanel = 66;
        public const int WingPanel = UIInfo.WingPanelUI;
        public const int ZuoJiPanel = UIInfo.PetUI;
        public const int LingVinPanel = 595;
        public const int EquipPanel = 596;
        public const int ShenWenPanel = UIInfo.RuneMainPanel;
        public const int RealmPanel = 598;
        public const int CardPanel = UIInfo.CardPanel;
        public const int GuildShowAll = 98;
        public const int BloodUpPanel = 330;
        public const int ShenShouPanel = 341;
        public const int GeminateSkillLevelPanel = 370;
        public const int EquipRefinePanel = 408;
        public const int StarSoulPanel = UIInfo.StarSoulUI;
        public const int DiamondCompoundPanel = UIInfo.DiamondCompoundPanel;
        public const int WingRuleSetPanel = 462;
    }
}

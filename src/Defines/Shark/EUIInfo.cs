/*
 * Panel ids, some of them fixed numbers and others copied at compile time from UIPanelId or UIInfo
 * constants.
 */
namespace Shark
{
    public enum EUIInfo
    {
        ResetBoxPanel = 607,
        RewardBackPanel = 608,
        EquipPanel = UIPanelId.EquipPanel,
        ActivityPanel = UIInfo.ActivityPanel,
        TongTianTaPanel = UIInfo.TongTianTaPanel,
        RunesTreasurePanel = UIInfo.RunesTreasurePanel,
        PvpShowPanel = 610,
        XueJiPanel = UIInfo.XueJiPanel,
    }
}

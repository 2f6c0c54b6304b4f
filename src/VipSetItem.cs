/*
 * Renders one row of the VIP push list: activity name, weekday summary, start time, striped
 * background and a check mark for the activity's push flag. VipSetLogic creates the row from a
 * template and calls InitActivity after Awake has fetched the widgets. Clicking the row's button
 * flips the activity's push flag in GameSettingManager, but only for players at VIP level 1 or
 * above.
 */
using UnityEngine;

public class VipSetItem : ComponentBase
{
    #region 属性
    private UILabel m_ActivityName;
    private UILabel m_ZhouQi;
    private UILabel m_TimeLabel;
    private GameObject m_DuiHao;
    private UISprite m_BgIcon;

    private Shark.Tab_ActivityBase m_ActivityData;
    private string[] m_WeekDay;
    #endregion


    #region 加载
    private void InitInspector()
    {
        // GetZhouQiTime indexes this array by the ten-thousands part of an open time, so indices 0
        // through 7 must exist. Entries 0 and 7 use the same string id.
        m_WeekDay = new[]
                        {
                            StrDictionary.GetSimpleString(1662012),
                            StrDictionary.GetSimpleString(1662013),
                            StrDictionary.GetSimpleString(1662014),
                            StrDictionary.GetSimpleString(1662015),
                            StrDictionary.GetSimpleString(1662016),
                            StrDictionary.GetSimpleString(1662017),
                            StrDictionary.GetSimpleString(1662018),
                            StrDictionary.GetSimpleString(1662012)
                        };
        var childs = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_ActivityName = childs[0].GetComponent<UILabel>();
        m_ZhouQi = childs[1].GetComponent<UILabel>();
        m_TimeLabel = childs[2].GetComponent<UILabel>();
        m_DuiHao = childs[3];
        m_BgIcon = childs[4].GetComponent<UISprite>();

        childs[5].GetComponent<UIButton>().onClick.Add(new EventDelegate(DuiHaoBtnOnClick));
    }

    public void InitActivity(int nIndex, Shark.Tab_ActivityBase vActivityData)
    {
        m_ActivityData = vActivityData;
        m_ActivityName.text = m_ActivityData.Name;

        m_ZhouQi.text = GetZhouQiTime();
        m_TimeLabel.text = GetActivityTime();

        // nIndex only drives striping: even rows get bg5 and odd rows bg4, so index 3 gets bg4.
        if (nIndex % 2 == 0)
        {
            m_BgIcon.spriteName = "bg5";
        }
        else
        {
            m_BgIcon.spriteName = "bg4";
        }
        var index = m_ActivityData.TunSongIndex;

        // An activity with TunSongIndex -1 has no push setting, so its check mark is hidden
        // without querying GameSettingManager.
        if (index != -1)
        {
            var isPush = GameManager.gameManager.GameSettingManager.IsPush(index);
            m_DuiHao.SetActive(isPush);
        }
        else
        {
            m_DuiHao.SetActive(false);
        }
    }

    #endregion


    public override void Awake()
    {
        base.Awake();
        InitInspector();
    }


    #region 销毁

    /// <summary>
    /// Slot 5 is reached through the AttributeList again because that button is not kept in a
    /// field.
    /// </summary>
    public override void Dispose()
    {
        rootObj.GetComponent<AttributeList>().m_lstGameObj[5].GetComponent<UIButton>().onClick.Clear();
        m_ActivityName = null;
        m_ZhouQi = null;
        m_TimeLabel = null;
        m_DuiHao = null;
        m_BgIcon = null;

        m_ActivityData = null;
        m_WeekDay = null;
    }

    #endregion

    private string GetZhouQiTime()
    {
        // Each time value holds a weekday index in its ten-thousands part and two two-digit fields
        // below. If the first open and end pair is 0 to 2359, or 10000 to 72359, a single fixed
        // string is returned. Otherwise OpenTimeType 0 returns another fixed string and type 1
        // lists weekdays.
        var vOpenTimeList = m_ActivityData.OpenTimeList;
        var vEndTimeList = m_ActivityData.EndTimeList;
        if (vOpenTimeList[0] == 0 && vEndTimeList[0] == 2359 || vOpenTimeList[0] == 10000 && vEndTimeList[0] == 72359)
        {
            return StrDictionary.GetSimpleString(1662040);
        }

        var nType = m_ActivityData.OpenTimeType;
        switch (nType)
        {
            case 0:
                return StrDictionary.GetSimpleString(1662265);

            case 1:
                var sb = StrDictionary.GetSimpleString(1662027);

                // Appends the weekday name of every entry other than -1. For example, open times
                // 10800 and 30800 give the prefix, m_WeekDay[1], "、" and m_WeekDay[3]. Any other
                // type returns an empty string.
                for (var index = 0; index < vOpenTimeList.Count; index++)
                {
                    if (vOpenTimeList[index] != -1)
                    {
                        var num = vOpenTimeList[index] / 10000;
                        if (index == 0)
                        {
                            sb += m_WeekDay[num];
                        }
                        else
                        {
                            sb = sb + "、" + m_WeekDay[num];
                        }
                    }
                }
                return sb;
        }
        return string.Empty;
    }

    private string GetActivityTime()
    {
        // Only the first open time is shown. For example, 30830 gives 830 / 100 = 8, padded to
        // "08", and 30830 % 100 = 30, giving "08:30".
        var vOpenTimeList = m_ActivityData.OpenTimeList;

        int nStartTime = vOpenTimeList[0];
        var nStartMiniuts = nStartTime % 10000 / 100;
        var nStartTimeSec = nStartTime % 100;
        var sStartTimeMin = nStartMiniuts > 9 ? nStartMiniuts.ToString() : "0" + nStartMiniuts;
        var sStartTimeSec = nStartTimeSec > 9 ? nStartTimeSec.ToString() : "0" + nStartTimeSec;
        return string.Format("{0}:{1}",sStartTimeMin, sStartTimeSec);
    }


    #region 响应事件

    /// <summary>
    /// Below VIP level 1, this only shows a tip. Otherwise it reads the current flag, shows the
    /// check mark for the opposite state and stores that state. VipSetLogic passes the stored
    /// settings on through SendPushSet in its OnDisable.
    /// </summary>
    public void DuiHaoBtnOnClick()
    {
        if (GameManager.gameManager.PlayerDataPool.VipLvl < 1 )
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662266));
            return;
        }

        var index = m_ActivityData.TunSongIndex;
        var vIsOpen = GameManager.gameManager.GameSettingManager.IsPush(index);
        m_DuiHao.SetActive(!vIsOpen);
        GameManager.gameManager.GameSettingManager.SetCommonPushSet(index, !vIsOpen);
    }


    #endregion
}

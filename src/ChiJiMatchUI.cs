/*
 * Fills the match tab: schedule and form text, remaining daily entries, level requirement and
 * description. If the player joined today, it also shows their rank and the reward items for that
 * rank. Awake binds widgets and calls InitContent once, so the content reflects the data at that
 * moment. The match button repeats the entry count check and adds level, time and scene checks
 * before sending the match request. The help and shop buttons open other windows.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using ixlavo.hotfix;

//吃鸡
public class ChiJiMatchUI : ComponentBase
{
    private UILabel m_TimeLabel;
    private UILabel m_FormLabel;
    private UILabel m_CountLabel;
    private UILabel m_LevelLabel;
    private UILabel m_DescLabel;
    private UILabel m_RankLabel;
    private UILabel m_NotJoinLabel;
    private UILabel m_TipLabel;

    private UnityEngine.GameObject m_ItemRoot;

    /// <summary>
    /// Four reward slots, bound to game objects 0–3; object 4 is their shared root and object 5 is
    /// given to each slot as its quality effect.
    /// </summary>
    private UIItemCtrl[] m_Rewards = new UIItemCtrl[4];

    private ChiJiData ChiJiData
    {
        get { return GameManager.gameManager.PlayerDataPool.ChiJiData; }
    }

    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> lstGo = attrList.m_lstGameObj;
        List<UILabel> lstlabel = attrList.m_lstLabel;
        List<UISprite> lstSprite = attrList.m_lstSprite;
        List<UITexture> lstTexture = attrList.m_lstTexture;
        List<UIButton> lstBtn = attrList.m_lstUIButton;

        m_TimeLabel = lstlabel[0];
        m_FormLabel = lstlabel[1];
        m_CountLabel = lstlabel[2];
        m_LevelLabel = lstlabel[3];
        m_DescLabel = lstlabel[4];
        m_RankLabel = lstlabel[5];
        m_NotJoinLabel = lstlabel[6];
        m_TipLabel = lstlabel[7];

        for (int i = 0; i < m_Rewards.Length; i++)
        {
            m_Rewards[i] = CheckAndAddComp<UIItemCtrl>(lstGo[i]);
            m_Rewards[i].SetQualityEffect(lstGo[5]);
            m_Rewards[i].rootObj.GetComponent<UIButton>().onClick.Clear();
            // Each slot's button list is cleared and pointed at that slot's own click handler, so
            // a click acts only on its own item.
            m_Rewards[i].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_Rewards[i].BtnOnClick));
        }

        m_ItemRoot = lstGo[4];

        lstBtn[0].onClick.Add(new EventDelegate(OnHelpBtnClick));
        lstBtn[1].onClick.Add(new EventDelegate(OnMatchBtnClick));
        lstBtn[2].onClick.Add(new EventDelegate(OnShopJiFenBtnClick));
    }

    public override void Awake()
    {
        InitInspector();
        Start();
    }

    private void Start()
    {
        InitContent();
    }

    private void InitContent()
    {
        Tab_ActivityBase data = DataInstance<Tab_ActivityBase>.Instance.GetDataById(62);
        if (data == null)
        {
            return;
        }

        Tab_CopySceneLimit copyData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(310);
        if (copyData == null)
        {
            return;
        }

        m_TimeLabel.text = data.TimeDesc;
        m_FormLabel.text = data.ActivityTxtType;

        // The mission value packs a refresh stamp and a count: value / 100 is the stamp and value
        // % 100 the count. A stamp that differs from the current daily refresh means the count
        // belongs to an earlier day and counts as 0. Example: value 1234503 gives stamp 12345 and
        // count 3; with AttendTimes 5 and a matching stamp, 2 entries remain.
        int nAttendTimes = copyData.AttendTimes;
        int nValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)copyData.MDId);
        int nFixedTime = TimeCheckHelp.CheckRefreshTime(nValue / 100, ERefreshType.Day);
        int nCurrentTimes = 0;
        if (nValue / 100 != nFixedTime)
        {
            nCurrentTimes = 0;
        }
        else
        {
            nCurrentTimes = (nValue % 100);
        }

        int nLeftTimes = nAttendTimes - nCurrentTimes;
        // White while entries remain, red at zero or below. A negative remainder is shown as "0".
        UIManager.SetLabelColor(m_CountLabel, nLeftTimes > 0 ? "[FFFFFFFF]" : "[FF0A0AFF]");
        m_CountLabel.text = nLeftTimes >= 0 ? nLeftTimes.ToString() : "0";

        m_LevelLabel.text = ixlavo.hotfix.Utils.GetLvlString(data.JoinLimit, true) + StrDictionary.GetSimpleString(1663029);

        m_DescLabel.text = StrDictionary.GetSimpleString(data.IntroduceId);

        m_TipLabel.text = StrDictionary.GetSimpleString(1663177);

        //报名信息
        int nValue1 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_ChiJiStatisticsId);
        // Same packing for the statistics entry, but only the stamp is used: a stamp matching the
        // current daily refresh means the player joined today.
        int nValue2 = nValue1 / 100;
        int nFixedTime1 = TimeCheckHelp.CheckRefreshTime(nValue2, ERefreshType.Day);

        bool bHas = false;
        if (nValue2 != nFixedTime1)
        {
            bHas = false;
        }
        else
        {
            bHas = true;
        }
        if (!bHas)
        {
            m_NotJoinLabel.gameObject.SetActive(true);
            m_RankLabel.gameObject.SetActive(false);

            m_ItemRoot.SetActive(false);
        }
        else
        {
            m_NotJoinLabel.gameObject.SetActive(false);
            m_RankLabel.gameObject.SetActive(true);
            m_ItemRoot.SetActive(true);

            // A rank outside 1–30 returns before the rank text and reward slots are filled.
            int nRank = ChiJiData.Rank;
            if (nRank <= 0)
            {
                return;
            }

            if (nRank > 30)
            {
                return;
            }

            m_RankLabel.text = nRank.ToString();
            SetRewardList(nRank);
        }
    }

    private void SetRewardList(int nRank)
    {
        // All four slots are hidden first. The first reward row whose range contains the rank then
        // fills them by position. RewardCountList is read at the same index, so it must be at
        // least as long as the IDs used. A negative ID leaves its slot hidden, and IDs past the
        // fourth are ignored.
        Dictionary<int, Tab_ChiJiRewardBase>.Enumerator tabEnum;
        for (int i = 0; i < m_Rewards.Length; i++)
        {
            m_Rewards[i].rootObj.SetActive(false);
        }
        tabEnum = DataInstance<Tab_ChiJiRewardBase>.Instance.GetData().GetEnumerator();
        while (tabEnum.MoveNext())
        {
            Tab_ChiJiRewardBase data = tabEnum.Current.Value;
            if (nRank >= data.MinRank && nRank <= data.MaxRank)
            {
                for (int i = 0; i < data.RewardIDList.Count; i++)
                {
                    if (i >= m_Rewards.Length)
                    {
                        break;
                    }

                    int nItemId = data.RewardIDList[i];
                    int nItemCount = data.RewardCountList[i];

                    if (nItemId < 0)
                    {
                        continue;
                    }

                    UIItemCtrl item = m_Rewards[i];
                    if (item == null)
                    {
                        continue;
                    }

                    item.rootObj.SetActive(true);
                    Games.Item.CItem itemCItem = new Games.Item.CItem();
                    itemCItem.ItemId = nItemId;
                    itemCItem.ItemCount = nItemCount;
                    item.ChangeItem(itemCItem);
                    item.SetShowGetWay(false);
                    item.m_Combat.gameObject.SetActive(false);
                }

                break;
            }
        }
        tabEnum.Dispose();
    }

    public void OnHelpBtnClick()
    {
        // Literal backslash-n sequences in the stored text become real line breaks.
        string helpText = StrDictionary.GetClientDictionaryString("#{1663176}").Replace("\\n", "\n");
        string title = StrDictionary.GetClientDictionaryString("#{1663175}");

        HelpTipsUI.OpenWaitBox(helpText, title, NGUIText.Alignment.Left);
    }

    //Shop
    public void OnShopJiFenBtnClick()
    {
        // The tab-select event fires only from the callback, once the shop window has been shown.
        UIManager.ShowUI(18, (bSuccess, param) =>
        {
            CEventManager.Instance.FireEvent<int, int>(EEventType.OnShopSelectTab, 2,
                102);
            
        });
    }

    public void OnMatchBtnClick()
    {
        // The click sound plays even if a check below fails. Each check that fails shows its tip
        // (some just return silently) and stops.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (!ActivityUtils.IsChiJiActivityTime())
        {
            MessageTipManager.ShowTips(1662278);
            return;
        }

        Tab_CopySceneLimit tabCopyScene = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(310);
        if (tabCopyScene == null)
        {
            return;
        }

        int nLvl = tabCopyScene.MinLvl;
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < nLvl)
        {
            MessageTipManager.ShowTips(1662469);
            return;
        }

        int nAttendTimes = tabCopyScene.AttendTimes;
        int nValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)tabCopyScene.MDId);
        int nFixedTime = TimeCheckHelp.CheckRefreshTime(nValue / 100, ERefreshType.Day);
        int nCurrentTimes = 0;
        if (nValue / 100 != nFixedTime)
        {
            nCurrentTimes = 0;
        }
        else
        {
            nCurrentTimes = (nValue % 100);
        }
        // Same daily count logic as InitContent, but here zero or fewer remaining entries blocks
        // the request.
        int nLeftTimes = nAttendTimes - nCurrentTimes;
        if (nLeftTimes <= 0)
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1663178));
            return;
        }

        if (ixlavo.hotfix.Utils.IsPrisonScene())
        {
            MessageTipManager.ShowTips(1410004);//监狱中无法完成此操作
            return;
        }
        if (ixlavo.hotfix.Utils.IsInOtherWorld())
            return;

        Tab_SceneClass scene = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (scene == null)
        {
            return;
        }
        // Scenes of type 2 and world boss scenes are refused with the same tip.
        if (scene.Type == 2)
        {
            MessageTipManager.ShowTips(11003);
            return;
        }

        if (ixlavo.hotfix.Utils.IsInWorldBossScene(scene.SceneID))
        {
            MessageTipManager.ShowTips(11003);
            return;
        }

        // The match request is sent only after every check above has passed.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChiJiMatch_Ask SendMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChiJiMatch_Ask();
        NetworkSystem.Instance.SendMessage(SendMsg);
    }
}

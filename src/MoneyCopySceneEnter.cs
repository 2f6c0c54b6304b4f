/*
 * Drives a copy-scene entry panel with a single enter button. It binds widgets by index and shows
 * the ticket item with whether the bag holds enough of it. On click it validates the player and
 * the current scene, then sends a request to enter the copy scene. InitEnterPanel must run before
 * the button is pressed, since it sets m_bIsEnougth after the base call that the handler relies
 * on. No timer is kept and no events are registered; OnEnable and OnDisable are empty.
 */
using UnityEngine;
using Games.Item;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;
using System.Collections.Generic;
using Games.Events;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class MoneyCopySceneEnter : EnterModelPanelLogic
{
    private int m_CDTime = 0;
    private bool m_bIsCD = false;
    /// <summary>
    /// Set by InitEnterPanel from the bag count and read by Btn3OnClick without recounting.
    /// </summary>
    private bool m_bIsEnougth = false;
    private bool m_bCanJoin = true;
    private bool m_IsCD = false;
    private Tab_ActivityBase vActivityBase = null;


    /// <summary>
    /// Indices 0 to 19 must follow the prefab's AttributeList order. Only Btn3 gets a click
    /// handler, and no cooldown button is bound.
    /// </summary>
    void InitAttrbutes()
    {
        List<GameObject> listGameObj = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_CopySceneName = listGameObj[0].GetComponent<UILabel>();
        m_TimeLimit = listGameObj[1].GetComponent<UILabel>();
        m_CountLimit = listGameObj[2].GetComponent<UILabel>();
        m_BuyAddBtn = listGameObj[3];
        m_TypeLimit = listGameObj[4].GetComponent<UILabel>();
        m_LevelLimit = listGameObj[5].GetComponent<UILabel>();
        m_CopySceneDesc = listGameObj[6].GetComponent<UILabel>();
        m_MenPiaoCtrl = CheckAndAddComp<UIItemCtrl>(listGameObj[7]);
        m_MenPiaoCost = listGameObj[8].GetComponent<UILabel>();
        m_CDObj = listGameObj[9];
        m_CDLabel = listGameObj[10].GetComponent<UILabel>();
        m_CopySceneScrollView = listGameObj[11].GetComponent<UIScrollView>();

        m_CopySceneGrid = listGameObj[12].GetComponent<UIGrid>();
        m_CopySceneGiftItemObj = listGameObj[13];

        m_LimitScrollView = listGameObj[14].GetComponent<UIScrollView>();

        m_LimitGift = listGameObj[15].GetComponent<UIGrid>();
        m_MopUpLimitItemObj = listGameObj[16];

        m_Btn1 = listGameObj[17];

        m_Btn2 = listGameObj[18];

        m_Btn3 = listGameObj[19];
        m_Btn3.GetComponent<UIButton>().onClick.Add(new EventDelegate(Btn3OnClick));

    }

    /// <summary>
    /// Only binds widgets; no UI or scene events are subscribed, so Dispose has nothing to
    /// unregister.
    /// </summary>
    public override void Awake()
    {
        InitAttrbutes();
    }

    void OnEnable(string s)
    {
    }

    void OnDisable(string s)
    {
    }

    public override void InitEnterPanel(Tab_ActivityBase vData, bool bIsCanBuyCount = false, bool bIsNeedMenPiao = false)
    {
        vActivityBase = vData;
        // m_CopySceneData is read only after this base call.
        base.InitEnterPanel(vData, bIsCanBuyCount, bIsNeedMenPiao);
        CItem Item = new CItem();
        Item.ItemId = m_CopySceneData.CostItemID;
        m_MenPiaoCtrl.ChangeItem(Item);

        int ItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_CopySceneData.CostItemID);
        if (ItemNum < m_CopySceneData.CostNum)
        {
            m_bIsEnougth = false;
            // Example: owning 1 of 3 shows the count in red as [ff0a0a]1[-]/3, and Btn3OnClick
            // will then refuse.
            m_MenPiaoCost.text = "[ff0a0a]" + ItemNum + "[-]" + "/" + m_CopySceneData.CostNum;
        }
        else
        {
            m_bIsEnougth = true;
            m_MenPiaoCost.text = ItemNum + "/" + m_CopySceneData.CostNum;
        }
        // Only the enter button stays visible, and its label comes from the client string table.
        m_Btn1.SetActive(false);
        m_Btn2.SetActive(false);
        m_Btn3.SetActive(true);
        m_Btn3.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1671007}");
    }

    /// <summary>
    /// Each failed check returns at once: a missing scene row silently, then low level, a scene
    /// flagged unable to enter copy scenes, a copy map or scene 101, and a short ticket count with
    /// a tip. No cooldown check is made. When all pass, windows 142 and 314 close and the request
    /// goes out with the copy scene id.
    /// </summary>
    public override void Btn3OnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        base.Btn3OnClick();

        //判断当前场景是否可以发起活动
        Tab_SceneClass RunningSceneData = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (null == RunningSceneData)
        {
            return;
        }

        //判断等级
        if (m_CopySceneData.MinLvl > GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{8548}", ""));
            return;
        }

        if (!RunningSceneData.CanEnterCopyScene)
        {
            MessageTipManager.ShowTips(8562, StrDictionary.GetClientDictionaryString("#{1671005}"));
            return;
        }

        if (RunningSceneData.Type == (int)ESceneType.CopyMap || RunningSceneData.SceneID == 101)
        {
            MessageTipManager.ShowTips(24021);
            return;
        }

        // 所需物品是否足够
        if (null != m_CopySceneData)
        {
            // Uses the flag cached at InitEnterPanel time, so later bag changes count only after
            // the panel is initialised again.
            if (!m_bIsEnougth)
            {
                Tab_CommonItem CostItemData = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_CopySceneData.CostItemID);
                if (null != CostItemData)
                {
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{24014}", CostItemData.Name));
                }
                return;
            }

            UIManager.CloseUI(142, true);
            UIManager.CloseUI(314, true);//关闭窗口
            CG_RequestGoToCopyScene EnterRequest = new CG_RequestGoToCopyScene();
            EnterRequest.CopySceneId = m_CopySceneData.Id;
            NetworkSystem.Instance.SendMessage(EnterRequest);
        }
    }
}

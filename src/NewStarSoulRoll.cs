/*
 * Drives a spinning-wheel screen for levelling a star soul. InitInspector binds widgets from the
 * AttributeList by index. InitInfo fills the level, experience, remaining daily rolls and next
 * purchase price from player data and config tables. The start and stop buttons run a rotation
 * tween; stopping reads the pointer's angle, plays a short final turn, maps the landing angle to a
 * result with GetValueByAngle and sends that result in a level-up message. A separate button buys
 * extra daily rolls, through a confirmation box unless the player opted out. InitInfo is
 * subscribed to ENET_XingHunRes while the root object is enabled, so the labels refresh whenever
 * that event fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Shark;

public class NewStarSoulRoll : ComponentBase
{
    
    /// <summary>
    /// Rotation tween on the first bound object. InitStart sets it to an endless loop and
    /// InitOnFinish reuses it for one short turn, so its from, to, style and duration change with
    /// each call.
    /// </summary>
    private TweenRotation m_Roll;

    /// <summary>
    /// Its local z rotation is read as the current wheel angle by both InitStart and InitOnFinish.
    /// </summary>
    private GameObject m_Point;
    private GameObject m_StartBtn;
    private GameObject m_StopBtn;
    private GameObject m_Next;
    private GameObject m_StarSoulEff;

    /// <summary>
    /// Awake hides this holder and attaches the wheel effect to it; the start and stop handlers
    /// show it again.
    /// </summary>
    private GameObject m_RollEff;


    /// <summary>
    /// Shown together with the price label when a purchase row exists for the next buy; NoCount is
    /// shown instead when no such row exists.
    /// </summary>
    private GameObject HaveCount;
    private GameObject NoCount;
    private GameObject m_FreeRed;

    private UILabel m_Level;
    private UILabel m_NextLvl;
    private UILabel m_Exp;
    private UILabel m_Count;
    private UILabel m_MoneyNum;

    private UILabel m_StepName;

    UITexture FakeTexture;
    private UISprite m_ModleName;
    
    /// <summary>
    /// Created in InitInspector and ticked every frame by Update.
    /// </summary>
    Games.FakeObject.FakeObject FakeObj;
    /// <summary>
    /// Ignores enable events for other objects. For this panel's root it subscribes InitInfo and
    /// PlayAttrEff, and HandleOnDisable removes the same delegates.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent(EEventType.ENET_XingHunRes, InitInfo);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ENET_XingHunEff, PlayAttrEff);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent(EEventType.ENET_XingHunRes, InitInfo);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ENET_XingHunEff, PlayAttrEff);
    }




    /// <summary>
    /// Points FakeTexture at the target texture of the camera on the active scene's fake-object
    /// root, as Awake also does.
    /// </summary>
    void UpdateFakeObj(int nId)
    {
        FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
    }
    public int GetSelectId()
    {
        return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunSelectId;
    }
    int GetShowFakeObjId()
    {
        return (int)EMetaSoulId.EMSI_TongGong;
    }
    public int GetStarSoulLevel()
    {
        return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunLvl;
    }
    public int GetStarSoulExp()
    {
        return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunExp;
    }




    /// <summary>
    /// InitInspector must run first because every later step uses the fields it assigns. After the
    /// labels are filled, the effect holder is hidden and InitStart prepares the loop tween from
    /// the pointer's present angle without playing it. HandleOnEnable is called directly so the
    /// data events are subscribed before any ENET_ObjEnable event arrives.
    /// </summary>
    public override void Awake()
    {
        InitInspector();

        FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        InitInfo();
        m_RollEff.SetActive(false);
        EffectManager.Instance.CreateEffect("UIEffect/BG_xinghun_03", m_RollEff, 0, "BG_UI_StarSoul_01", 1);
        InitStart();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ENET_ObjEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ENET_ObjDisable, HandleOnDisable);
    }

    /// <summary>
    /// Mirrors Awake: it drops the data subscriptions through HandleOnDisable, then the enable and
    /// disable listeners, so no handler stays bound after disposal.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ENET_ObjEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ENET_ObjDisable, HandleOnDisable);
    }

    /// <summary>
    /// If the current level has no Tab_XingHunLevelUp row, the method returns early and leaves the
    /// count, price and step labels unchanged. When the next level has no row, the experience label
    /// shows a dictionary string instead of a current/required pair.
    /// </summary>
    public void InitInfo()
    {
        int XingHunlvl = GetStarSoulLevel();
        Tab_XingHunUnitBase SourceData = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(GetSelectId());
        if (SourceData != null)
        {
            m_ModleName.spriteName = SourceData.StarSoulName;
        }
        Tab_XingHunLevelUp XingHunInfo = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(XingHunlvl);
        if (XingHunInfo == null)
            return;
        m_Level.text = XingHunInfo.SubLevel.ToString();
        Tab_XingHunLevelUp XingHunUper = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(XingHunlvl + 1);
        if (XingHunUper == null)
        {
            m_Exp.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{2145}");
        }
        else
        {
            m_Exp.text = GetStarSoulExp().ToString() + "/" + XingHunInfo.EXP.ToString();
        }
        // Mission data packs two values: the last two digits are the roll count, and the rest is
        // compared with CheckRefreshTime. For 1234502 the count is 2 and the stored part is 12345;
        // if CheckRefreshTime returns anything other than 12345, the count is taken as 0.
        int CountDate = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_XingHunTimes);
        int RollCount = CountDate % 100;
        if (Shark.TimeCheckHelp.CheckRefreshTime(CountDate / 100, ERefreshType.ERT_Daily) != CountDate / 100)
        {
            RollCount = 0;
        }
        // Bought extra rolls use the same packing, so a mismatched stored part also resets this
        // count to 0.
        int ItemCountDate = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_XingHunJinJie_ItemBuyCounts);
        int ItemRollCount = ItemCountDate % 100;
        if (Shark.TimeCheckHelp.CheckRefreshTime(ItemCountDate / 100, ERefreshType.ERT_Daily) != ItemCountDate / 100)
        {
            ItemRollCount = 0;
        }
        // Three base rolls plus bought ones. With 1 bought and 2 used, TotalCount is 4 and the
        // label shows 2/4 with the red dot on. With 4 used it shows 0/4, with the remaining part
        // in its own colour tag, and the dot off.
        int TotalCount = 3 + ItemRollCount;
        if (TotalCount - RollCount > 0)
        {
            m_Count.text = "[1851A6FF]" + (TotalCount - RollCount).ToString() + "/" + TotalCount.ToString();
            m_FreeRed.SetActive(true);
        }
        else
        {
            m_Count.text = "[FF0A0AFF]" + (TotalCount - RollCount).ToString() + "[1851A6FF]/" + TotalCount.ToString();
            m_FreeRed.SetActive(false);
        }

        InitPanel();

        // Purchase rows are keyed by the package type times 1000 plus the number already bought,
        // so the first buy reads offset 0 and the second offset 1. A missing row swaps in the
        // NoCount object.
        Tab_PackageUnlock Next = DataInstance<Tab_PackageUnlock>.Instance.GetDataById((int)EPackageUnlockType.EPUT_YunaBao * 1000 + ItemRollCount);
        if (Next == null)
        {
            HaveCount.SetActive(false);
            NoCount.SetActive(true);
        }
        else
        {
            HaveCount.SetActive(true);
            NoCount.SetActive(false);
            int Money = Next.RequireValue;
            m_MoneyNum.text = Money.ToString();
        }
    }

    public override void Update()
    {
        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }


    /// <summary>
    /// Sets the step label from StepName, indexed directly by the row's Step. A step outside 1 to
    /// 20, or a missing row, leaves the label as it was.
    /// </summary>
    public void InitPanel()
    {
        int XingHunlvl = GetStarSoulLevel();
        int CurExp = GetStarSoulExp();
        Tab_XingHunLevelUp XingHunInfo = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(XingHunlvl);
        if (XingHunInfo == null)
            return;
        if (XingHunInfo.Step > 0 && XingHunInfo.Step <= 20)
        {
            m_StepName.text = StepName[XingHunInfo.Step];
        }
    }

    /// <summary>
    /// Recomputes the same daily totals as InitInfo. When used rolls have reached the total, it
    /// shows tip 4315 and returns false, so OnClickStartRoll does not start the wheel.
    /// </summary>
    public bool JugleRollCount()
    {
        int CountDate = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_XingHunTimes);
        int RollCount = CountDate % 100;
        if (Shark.TimeCheckHelp.CheckRefreshTime(CountDate / 100, ERefreshType.ERT_Daily) != CountDate / 100)
        {
            RollCount = 0;
        }
        int ItemCountDate = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_XingHunJinJie_ItemBuyCounts);
        int ItemRollCount = ItemCountDate % 100;
        if (Shark.TimeCheckHelp.CheckRefreshTime(ItemCountDate / 100, ERefreshType.ERT_Daily) != ItemCountDate / 100)
        {
            ItemRollCount = 0;
        }
        int TotalCount = 3 + ItemRollCount;
        if (RollCount >= TotalCount)
        {
            MessageTipManager.ShowTips(4315);
            return false;
        }
        return true;
    }

    /// <summary>
    /// At three purchases in the current window it only shows a tip. Otherwise it prices the next
    /// purchase from the same row InitInfo reads, and does nothing if that row is missing. A
    /// positive price opens an OK/Cancel box unless the player opted out earlier; a zero or
    /// negative price, or an earlier opt-out, sends the request at once.
    /// </summary>
    public void OnClickBuyRollCount()
    {
        int ItemCountDate = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_XingHunJinJie_ItemBuyCounts);
        int ItemRollCount = ItemCountDate % 100;
        if (Shark.TimeCheckHelp.CheckRefreshTime(ItemCountDate / 100, ERefreshType.ERT_Daily) != ItemCountDate / 100)
        {
            ItemRollCount = 0;
        }
        if (ItemRollCount >= 3)
        {
            MessageTipManager.ShowTips(4314);
        }
        else
        {
            Tab_PackageUnlock Next = DataInstance<Tab_PackageUnlock>.Instance.GetDataById((int)EPackageUnlockType.EPUT_YunaBao * 1000 + ItemRollCount);
            if (Next == null)
                return;
            int Money = Next.RequireValue;
            if (Money > 0)
            {
                string strText = StrDictionary.GetClientDictionaryString("#{4312}", Money);
                string strUnderLineContent = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{4313}");
                if (GameManager.gameManager.PlayerDataPool.NoMoreWarningYunaBaoBuyCount == false)
                {
                    MessageBoxLogic.OpenOptionOkCancelBox(strText,
                        null,
                        new MessageBoxLogic.OnOKClickParam(ConfirmShopRefresh),
                        null,
                        strUnderLineContent);
                }
                else
                {
                    ConfirmShopRefresh(null);
                }
            }
            else
            {
                ConfirmShopRefresh(null);
            }
        }
    }

    /// <summary>
    /// Called by the box with its option value, or directly with null. A true value stores the
    /// opt-out so later purchases skip the box; the buy request is sent in every case.
    /// </summary>
    public void ConfirmShopRefresh(object obj)
    {
        if (obj != null && Convert.ToBoolean(obj) == true)
        {
            GameManager.gameManager.PlayerDataPool.NoMoreWarningYunaBaoBuyCount = true;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyXHLevelUpCount Msg1 = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyXHLevelUpCount();
        NetworkSystem.Instance.SendMessage(Msg1);
    }
   
    


        

    /// <summary>
    /// Fields are bound by position in the AttributeList lists, so the order there must match these
    /// indices, and a shorter list throws on access. Button 0 starts the roll, 1 stops it, 2 closes
    /// and 3 buys rolls.
    /// </summary>
    private void InitInspector()
    {
        AttributeList manager = rootTransform.GetComponent<AttributeList>();

        List<UITexture> m_lstTexture = manager.m_lstTexture;
        FakeTexture = m_lstTexture[0];

        List<GameObject> m_lstGameObj = manager.m_lstGameObj;
        m_Roll = m_lstGameObj[0].GetComponent<TweenRotation>();
        m_Point = m_lstGameObj[1];
        m_StartBtn = m_lstGameObj[2];
        m_StopBtn = m_lstGameObj[3];
        m_Next = m_lstGameObj[4];
        m_StarSoulEff = m_lstGameObj[5];

        m_RollEff = m_lstGameObj[6];

        HaveCount = m_lstGameObj[7];
        NoCount = m_lstGameObj[8];
        m_FreeRed = m_lstGameObj[9];




        List<UILabel> m_lstLabel = manager.m_lstLabel;

        m_Level = m_lstLabel[0];
        m_NextLvl = m_lstLabel[1];
        m_Exp = m_lstLabel[2];
        m_Count = m_lstLabel[3];
        m_MoneyNum = m_lstLabel[4];

        m_StepName = m_lstLabel[5];

        List<UIButton> m_lstUIButton = manager.m_lstUIButton;
        m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickStartRoll));
        m_lstUIButton[1].onClick.Add(new EventDelegate(OnClickStopRoll));
        m_lstUIButton[2].onClick.Add(new EventDelegate(OnClickCloseBtn));
        m_lstUIButton[3].onClick.Add(new EventDelegate(OnClickBuyRollCount));


        List<UISprite> m_lstSprite = manager.m_lstSprite;

        m_ModleName = m_lstSprite[0];




        FakeObj = new Games.FakeObject.FakeObject();
    }


    public void PlayAttrEff(int Eff)
    {
    }
    /// <summary>
    /// Re-runs InitStart so the loop begins at the pointer's current angle, then swaps the start
    /// button for the stop button and plays the tween. When no rolls remain, only the effect holder
    /// is shown.
    /// </summary>
    public void OnClickStartRoll()
    {
        m_RollEff.SetActive(true);
        if (JugleRollCount())
        {
            InitStart();
            m_StopBtn.SetActive(true);
            m_StartBtn.SetActive(false);
            m_Roll.enabled = true;
            m_Roll.PlayForward();
        }
        
    }

    /// <summary>
    /// Sends the roll result through InitOnFinish, then hides the red dot and restores the start
    /// button. The count label is redrawn only when InitInfo runs again.
    /// </summary>
    public void OnClickStopRoll()
    {
        InitOnFinish();
        m_FreeRed.SetActive(false);
        m_StopBtn.SetActive(false);
        m_StartBtn.SetActive(true);
    }

    /// <summary>
    /// Switches the tween to a single 30-degree turn lasting 0.125 s from the current angle. The
    /// result is computed from the angle the turn will end on, Angle minus 30, before the turn
    /// plays. That computed value is what goes out as Exp with OptType EXOP_ROLL.
    /// </summary>
    public void InitOnFinish()
    {
        m_RollEff.SetActive(true);

        Quaternion rotation = m_Point.transform.localRotation;

        float Angle = rotation.eulerAngles.z;
        m_Roll.style = UITweener.Style.Once;
        m_Roll.from = new Vector3(0f, 0f, Angle);
        m_Roll.to = new Vector3(0f, 0f, Angle - 30f);
        m_Roll.duration = 0.125f;
        m_Roll.ResetToBeginning();
        m_Roll.PlayForward();
        
        int Level = GetValueByAngle(Angle - 30f);
        EffectManager.Instance.CreateEffect("UIEffect/BG_xinghun_03", m_RollEff, 125, "BG_UI_StarSoul_01", 2000);

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_XingHunLevelUp Msg1 = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_XingHunLevelUp();
        Msg1.OptType = (int)EXingHunOptType.EXOP_ROLL;
        Msg1.Exp = Level;
        NetworkSystem.Instance.SendMessage(Msg1);
    }

    /// <summary>
    /// Receives eulerAngles.z minus 30, so the input ranges from -30 up to just below 330. Open
    /// intervals pick the result, and exact boundaries fall through to SSR_EXP_2. For example, 10
    /// gives SSR_EXP_1, 90 or 270 gives SSR_LEVEL, and 30 gives SSR_EXP_2.
    /// </summary>
    public int GetValueByAngle(float Angle)
    {
        if ((Angle < 22.5 && Angle > -22.5) || (Angle > 155 && Angle < 200))
        {
            return (int)EStarSoulLevelUpResult.SSR_EXP_1;
        }
        if ((Angle > 75 && Angle < 100) || (Angle < 285 && Angle > 260))
        {
            return (int)EStarSoulLevelUpResult.SSR_LEVEL;
        }
        return (int)EStarSoulLevelUpResult.SSR_EXP_2;
    }

    /// <summary>
    /// Configures one full turn every 1.5 s, looping, from the current angle toward that angle
    /// minus 360. It does not play the tween; OnClickStartRoll plays it after this call.
    /// </summary>
    public void InitStart()
    {

        Quaternion rotation = m_Point.transform.localRotation;

        float Angle = rotation.eulerAngles.z;
        m_Roll.style = UITweener.Style.Loop;
        m_Roll.from = new Vector3(0f, 0f, Angle);
        m_Roll.to = new Vector3(0f, 0f, Angle - 360f);
        m_Roll.duration = 1.5f;
    }

    public void OnClickCloseBtn()
    {
        UIManager.CloseUI(433);
    }

    /// <summary>
    /// Indexed directly by a level row's Step in InitPanel, which reads entries 1 through 20.
    /// </summary>
    string[] StepName = new string[]{
        StrDictionary.GetClientDictionaryString("#{1662013}"),
        StrDictionary.GetClientDictionaryString("#{1662013}"),
        StrDictionary.GetClientDictionaryString("#{1662014}"),
        StrDictionary.GetClientDictionaryString("#{1662015}"),
        StrDictionary.GetClientDictionaryString("#{1662016}"),
        StrDictionary.GetClientDictionaryString("#{1662017}"),
        StrDictionary.GetClientDictionaryString("#{1662018}"),
        StrDictionary.GetClientDictionaryString("#{1669044}"),
        StrDictionary.GetClientDictionaryString("#{1669045}"),
        StrDictionary.GetClientDictionaryString("#{1669046}"),
        StrDictionary.GetClientDictionaryString("#{1669047}"),
        StrDictionary.GetClientDictionaryString("#{1669048}"),
        StrDictionary.GetClientDictionaryString("#{1669049}"),
        StrDictionary.GetClientDictionaryString("#{1669050}"),
        StrDictionary.GetClientDictionaryString("#{1669051}"),
        StrDictionary.GetClientDictionaryString("#{1669052}"),
        StrDictionary.GetClientDictionaryString("#{1669235}"),
        StrDictionary.GetClientDictionaryString("#{1669236}"),
        StrDictionary.GetClientDictionaryString("#{1669237}"),
        StrDictionary.GetClientDictionaryString("#{1669238}"),
        StrDictionary.GetClientDictionaryString("#{1669239}")
    };

    
}

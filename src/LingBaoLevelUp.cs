/*
 * Drives the level-up panel for one LingBao unit. It fills labels, sprites and the money cost from
 * the player's LingBaoData and the Tab_LingBaoBase, Tab_LingBaoType and Tab_LingBaoLevelUp tables,
 * keying level rows as Id * 1000 + Level. Whether a next-level row exists decides between showing
 * the upgrade controls and the max-level marker. Show and level-up-success handlers are subscribed
 * only while the panel is enabled. The level-up button checks owned money against the cached cost
 * and sends a CG_LingBaoLevelUp_Ask for CurId.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LingBaoLevelUp : ComponentBase
{

  #region 成员变量 成员方法
  /// <summary>
  /// Evaluated through GameManager on every access rather than held in a field.
  /// </summary>
  private LingBaoData LingBaoData
  {
    get { return GameManager.gameManager.PlayerDataPool.LingBaoData; }
  }

  GameObject m_EffectParent;
  GameObject m_MoneyGo;
  GameObject m_ArrowGo;
  GameObject m_NextGo;

  UILabel m_LingBaoCombat;
  UILabel m_MoneyCount;

  UILabel m_LingBaoLevel;
  UILabel m_LingBaoLevelNext;
  UILabel[] m_BaseAttrNames;
  UILabel[] m_BaseAttrValues;
  UILabel[] m_BaseAttrValuesNext;

  UISprite m_Bg;
  UISprite m_MoneyIcon;
  UISprite m_LingBaoName;

  UITexture m_TexFakeObj;
  GameObject m_LevelUpBtn;
  GameObject m_MaxLevelSprite;
  /// <summary>
  /// Id sent with the level-up request; only InitShow sets it.
  /// </summary>
  int CurId;
  GameObject m_FakeObjEffectPoint;
  GameObject[] m_EffectPoints;
  /// <summary>
  /// Cost fields come from the current level's row and are read by OnLevelUpBtnClick; until
  /// InitShow or OnLevelUpSuccess sets them, both hold 0.
  /// </summary>
  int m_MoneyType;
  int m_MoneyCost;

  const string EFFECT_NAME_ZhanDouli = "BG_ui_zhandouli_01_tip";
  const string EFFECT_NAME_HENGXIAN = "BG_ui_benyuan_shuxingtisheng_01";
  const string EFFECT_NAME_ITEM = "BG_UI_lingbao_02";



  /// <summary>
  /// These array sizes fix how many entries InitInspector takes from each list: 4 effect points and
  /// 3 labels each for attribute names, current values and next-level deltas.
  /// </summary>
  private void InitVariables()
  {
    m_EffectPoints = new GameObject[4];
    m_BaseAttrNames = new UILabel[3];
    m_BaseAttrValues = new UILabel[3];
    m_BaseAttrValuesNext = new UILabel[3];
  }

  /// <summary>
  /// Binds widgets by position, so this order must match the order of the AttributeList lists;
  /// moving one entry misassigns every later field. Game objects: 7 named entries, then effect
  /// points. Labels: 4 named, then 3 names, 3 values and 3 next values. Buttons: close first,
  /// level-up second.
  /// </summary>
  private void InitInspector()
  {
    AttributeList attrList = GetAttrList();
    List<GameObject> lstGo = attrList.m_lstGameObj;
    List<UILabel> lstLabel = attrList.m_lstLabel;
    List<UISprite> lstSprite = attrList.m_lstSprite;
    List<UITexture> lstTex = attrList.m_lstTexture;
    List<UIButton> lstButton = attrList.m_lstUIButton;
    int tagCount = 0;
    m_EffectParent = lstGo[tagCount++];
    m_MoneyGo = lstGo[tagCount++];
    m_ArrowGo = lstGo[tagCount++];
    m_NextGo = lstGo[tagCount++];
    m_LevelUpBtn = lstGo[tagCount++];
    m_MaxLevelSprite = lstGo[tagCount++];
    m_FakeObjEffectPoint = lstGo[tagCount++];
    // tagCount is 7 here, so the effect points are lstGo[7] to lstGo[10].
    for (int i = 0; i < m_EffectPoints.Length; i++)
    {
      m_EffectPoints[i] = lstGo[tagCount + i];
    }

    tagCount = 0;
    m_LingBaoCombat = lstLabel[tagCount++];
    m_MoneyCount = lstLabel[tagCount++];
    m_LingBaoLevel = lstLabel[tagCount++];
    m_LingBaoLevelNext = lstLabel[tagCount++];
    for (int i = 0; i < m_BaseAttrNames.Length; i++)
    {
      m_BaseAttrNames[i] = lstLabel[tagCount + i];
    }
    for (int i = 0; i < m_BaseAttrValues.Length; i++)
    {
      // tagCount is 4, so values take indexes 7 to 9 and the next-value loop below takes 10 to 12.
      m_BaseAttrValues[i] = lstLabel[tagCount + m_BaseAttrNames.Length + i];
    }
    for (int i = 0; i < m_BaseAttrValuesNext.Length; i++)
    {
      m_BaseAttrValuesNext[i] = lstLabel[tagCount + m_BaseAttrNames.Length + m_BaseAttrValues.Length + i];
    }

    tagCount = 0;
    m_Bg = lstSprite[tagCount++];
    m_MoneyIcon = lstSprite[tagCount++];
    m_LingBaoName = lstSprite[tagCount++];

    tagCount = 0;
    m_TexFakeObj = lstTex[tagCount++];

    tagCount = 0;
    lstButton[tagCount++].onClick.Add(new EventDelegate(this.OnCloseBtnClick));
    lstButton[tagCount++].onClick.Add(new EventDelegate(this.OnLevelUpBtnClick));
  }

  /// <summary>
  /// Widgets must be bound before Init hides them. HandleOnEnable is called with the panel's own
  /// root name so the show and success handlers are subscribed at once instead of waiting for an
  /// OnEnableObject event.
  /// </summary>
  public override void Awake()
  {
    this.InitVariables();
    this.InitInspector();
    Init();
    HandleOnEnable(rootObj.name);
    CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnableObject, HandleOnEnable);
    CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisableObject, HandleOnDisable);
  }

  private void HandleOnEnable(string str)
  {
    // Enable events are broadcast with an object name; only one naming this panel subscribes the
    // int handlers.
    if (!IsEqualObjName(str)) return;
    CEventManager.Instance.RegisterEvent<int>(EEventType.EET_LingBaoInitShow, InitShow);
    CEventManager.Instance.RegisterEvent<int>(EEventType.EET_LingBaoLevelUpSuccess, OnLevelUpSuccess);
  }

  private void HandleOnDisable(string str)
  {
    if (!IsEqualObjName(str)) return;
    CEventManager.Instance.UnRegisterEvent<int>(EEventType.EET_LingBaoInitShow, InitShow);
    CEventManager.Instance.UnRegisterEvent<int>(EEventType.EET_LingBaoLevelUpSuccess, OnLevelUpSuccess);
  }

  public override void Dispose()
  {
    // Drops the panel's int handlers first, then the name-based handlers registered in Awake.
    HandleOnDisable(rootObj.name);
    CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnableObject, HandleOnEnable);
    CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisableObject, HandleOnDisable);
  }

  private void Init()
  {
    // Keeps upgrade and max-level widgets hidden until SetBaseAttr picks one of the two states.
    m_MoneyGo.SetActive(false);
    m_LevelUpBtn.SetActive(false);
    m_MaxLevelSprite.SetActive(false);
    m_ArrowGo.SetActive(false);
    m_NextGo.SetActive(false);

  }

  private void InitShow(int nId)
  {
    // The combat effect is created under m_EffectParent, which OnCloseBtnClick deactivates.
    EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_ZhanDouli, m_EffectParent, 0, EFFECT_NAME_ZhanDouli);
    this.CurId = nId;
    this.InitLingBaoPanel(nId);
  }

  /// <summary>
  /// 初始化灵宝升级界面
  /// </summary>
  /// <param name="nId"></param>
  private void InitLingBaoPanel(int nId)
  {
    // Each lookup returns silently on a missing unit or row, leaving every widget as it was. Type
    // rows use integer division, so unit 1023 maps to type 102.
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit unit = LingBaoData.GetLingBaoUnitById(nId);
    if (unit == null) return;
    Shark.Tab_LingBaoBase tabLingBao = Shark.DataInstance<Shark.Tab_LingBaoBase>.Instance.GetDataById(unit.Id);
    if (tabLingBao == null) return;
    Shark.Tab_LingBaoType type = DataInstance<Tab_LingBaoType>.Instance.GetDataById(unit.Id / 10);
    if (type == null) return;
    // Example: unit 1023 at level 5 reads row 1023005.
    Tab_LingBaoLevelUp tabLevelUp = DataInstance<Tab_LingBaoLevelUp>.Instance.GetDataById(unit.Id * 1000 + unit.Level);
    if (tabLevelUp == null) return;

    m_Bg.spriteName = type.BgSpriteName;
    m_LingBaoName.spriteName = tabLingBao.NameSprite;

    // Cached so OnLevelUpBtnClick can check money without looking the row up again.
    this.m_MoneyType = tabLevelUp.MoneyType;
    this.m_MoneyCost = tabLevelUp.MoneyCost;

    SetCombatPower(unit.Id);
    SetLingBaoLevel(unit.Level);
    SetBaseAttr(unit.Id);
    SetBigIcon(tabLingBao.Type);
    SetMoneyIcon(tabLingBao.Type);
    SetMoneyCount(tabLevelUp.MoneyType, tabLevelUp.MoneyCost);

  }


  /// <summary>
  /// 设置战斗力
  /// </summary>
  /// <param name="nId"></param>
  private void SetCombatPower(int nId)
  {
    int nCombat = LingBaoData.GetBaseCombatPower(nId);
    m_LingBaoCombat.text = nCombat.ToString();
  }

  /// <summary>
  /// 灵宝等级
  /// </summary>
  /// <param name="nLevel"></param>
  private void SetLingBaoLevel(int nLevel)
  {
    m_LingBaoLevel.text = nLevel.ToString();
  }

  /// <summary>
  /// 设置基础属性
  /// </summary>
  /// <param name="nId"></param>
  private void SetBaseAttr(int nId)
  {
    // Re-fetches the unit and rows from the id instead of taking them from the caller.
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit unit = LingBaoData.GetLingBaoUnitById(nId);
    if (unit == null) return;
    Tab_LingBaoBase tabLingBao = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(unit.Id);
    if (tabLingBao == null) return;
    Tab_LingBaoLevelUp tabLevelUp = DataInstance<Tab_LingBaoLevelUp>.Instance.GetDataById(unit.Id * 1000 + unit.Level);
    if (tabLevelUp == null) return;

    // Writes current values for up to three attributes and stops at the first missing or negative
    // entry, leaving later labels with their old text. Name labels are never written here.
    for (int i = 0; i < m_BaseAttrNames.Length; i++)
    {
      if (i >= tabLevelUp.AttrIdList.Count)
      {
        break;
      }
      int nAttrId = tabLevelUp.AttrIdList[i];
      int nValue = tabLevelUp.AttrValueList[i];
      if (nAttrId < 0 || nValue < 0)
      {
        break;
      }
      m_BaseAttrValues[i].text = nValue.ToString();
    }

    // The next level's row is Id * 1000 + Level + 1, e.g. 1023006 after 1023005; no such row means
    // max level.
    Tab_LingBaoLevelUp nextLevelUp = DataInstance<Tab_LingBaoLevelUp>.Instance.GetDataById(unit.Id * 1000 + unit.Level + 1);
    if (nextLevelUp == null)
    {//已满级
      m_MoneyGo.SetActive(false);
      m_ArrowGo.SetActive(false);
      m_NextGo.SetActive(false);
      m_LevelUpBtn.SetActive(false);
      m_MaxLevelSprite.SetActive(true);
      return;
    }

    m_MoneyGo.SetActive(true);
    m_ArrowGo.SetActive(true);
    m_NextGo.SetActive(true);
    m_LevelUpBtn.SetActive(true);
    m_MaxLevelSprite.SetActive(false);

    m_LingBaoLevelNext.text = (unit.Level + 1).ToString();
    // Each delta is the next value minus the parsed current label, e.g. 120 now and 150 next shows
    // "+30". A label that fails to parse leaves its next label unchanged, and an early return
    // leaves the remaining ones as they were.
    for (int i = 0; i < m_BaseAttrNames.Length; i++)
    {
      if (i >= nextLevelUp.AttrIdList.Count)
      {
        return;
      }
      int nAttrId = nextLevelUp.AttrIdList[i];
      int nValue = nextLevelUp.AttrValueList[i];
      if (nAttrId < 0 || nValue < 0)
      {
        return;
      }
      int nOldValue = 0;
      if (int.TryParse(m_BaseAttrValues[i].text, out nOldValue))
      {
        int nDelta = nValue - nOldValue;
        m_BaseAttrValuesNext[i].text = "+" + nDelta;
      }
    }
  }

  /// <summary>
  /// 设置资源icon
  /// </summary>
  /// <param name="nId"></param>
  private void SetBigIcon(int nId)
  {
    // Shows whatever the FakeObjRoot camera renders into its target texture, whatever type is
    // passed.
    Camera cam = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>();
    m_TexFakeObj.mainTexture = cam.targetTexture;
  }

  /// <summary>
  /// 设置元宝图标
  /// </summary>
  /// <param name="nType"></param>
  private void SetMoneyIcon(int nType)
  {
    // Types 1 to 4 each pick a sprite; any other type keeps the previous sprite.
    switch (nType)
    {
      case 1:
        m_MoneyIcon.spriteName = "gold_030";
        break;
      case 2:
        m_MoneyIcon.spriteName = "gold_031";
        break;
      case 3:
        m_MoneyIcon.spriteName = "gold_032";
        break;
      case 4:
        m_MoneyIcon.spriteName = "gold_033";
        break;
      default:
        break;
    }

  }

  private void SetMoneyCount(int nType, int nNeed)
  {
    long nOwned = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(nType);
    // A negative owned or required amount leaves both the label and the button untouched.
    if (nOwned < 0 || nNeed < 0)
    {
      return;
    }

    // Example: owning 80 with 100 needed shows "80/100" with the owned part in red NGUI color
    // markup and disables the button.
    if (nOwned < nNeed)
    {
      this.m_MoneyCount.text = string.Format("[FF0000FF]{0}[-]/{1}", nOwned, nNeed);
      // 升级按扭变灰
      m_LevelUpBtn.GetComponent<UIButton>().isEnabled = false;
      return;
    }
    this.m_MoneyCount.text = string.Format("[FFFFFFFF]{0}[-]/{1}", nOwned, nNeed);
    // 升级按扭可点击
    m_LevelUpBtn.GetComponent<UIButton>().isEnabled = true;

  }

  /// <summary>
  /// 等级提升成功，显示特效
  /// </summary>
  private void OnLevelUpSuccess(int nId)
  {
    // Repeats the InitLingBaoPanel lookups from current LingBaoData, so level and cost reflect
    // whatever the pool now holds.
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit unit = LingBaoData.GetLingBaoUnitById(nId);
    if (unit == null) return;
    Tab_LingBaoBase tabLingBao = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(unit.Id);
    if (tabLingBao == null) return;
    Tab_LingBaoType type = DataInstance<Tab_LingBaoType>.Instance.GetDataById(unit.Id / 10);
    if (type == null) return;
    Tab_LingBaoLevelUp tabLevelUp = DataInstance<Tab_LingBaoLevelUp>.Instance.GetDataById(unit.Id * 1000 + unit.Level);
    if (tabLevelUp == null) return;

    this.m_MoneyType = tabLevelUp.MoneyType;
    this.m_MoneyCost = tabLevelUp.MoneyCost;

    SetCombatPower(unit.Id);
    SetLingBaoLevel(unit.Level);

    SetMoneyIcon(tabLingBao.Type);
    SetMoneyCount(tabLevelUp.MoneyType, tabLevelUp.MoneyCost);
    SetBigIcon(tabLingBao.Type);

    // Called last so it can set the final visibility of the upgrade or max-level widgets after the
    // other refreshes.
    SetBaseAttr(unit.Id);

    // One effect per effect point, each passed 2000 as its last argument; the item effect below is
    // passed 5000.
    for (int i = 0; i < m_EffectPoints.Length; i++)
    {
      EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_HENGXIAN, m_EffectPoints[i], 0, EFFECT_NAME_HENGXIAN, 2000);
    }

    EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_ITEM, m_FakeObjEffectPoint, 0, EFFECT_NAME_ITEM, 5000);

  }


  #endregion


  #region 事件
  public void OnCloseBtnClick()
  {
    // Hides the effect parent before asking UIManager to close the panel.
    m_EffectParent.SetActive(false);
    UIManager.CloseUI(UIInfo.LingBaoLevelUp);
  }

  public void OnLevelUpBtnClick()
  {
    // Owned money is cast to int before comparing with the cached cost; a shortfall shows a tip
    // and sends nothing.
    if ((int)GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(m_MoneyType) < m_MoneyCost)
    {
      MessageTipManager.ShowTips(1663018);
      return;
    }
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LingBaoLevelUp_Ask levelUpMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LingBaoLevelUp_Ask();
    // The request carries only the unit id; the panel refreshes when EET_LingBaoLevelUpSuccess
    // arrives.
    levelUpMsg.Id = this.CurId;
    Shark.NetworkSystem.Instance.SendMessage(levelUpMsg);
  }


  #endregion



}

/*
 * Drives one item slot. ChangeItem binds either a table id or a server item unit, resolves the
 * table data, and refreshes the icon, step and level labels, new marker, quality frame and quality
 * effect, ending unselected. OnBtnOnClick records this slot and its unit in PlayerDataPool after
 * clearing the previous slot's highlight. It then opens the item tip, an equipment comparison, or
 * the equipment tip. Awake binds widgets by position and must run before ChangeItem.
 */
using System.Collections.Generic;

using Shark;

using UnityEngine;

/// <summary>
/// 新版飞升控制道具点击展示
/// </summary>
public class XingZhangItemCtrl : ComponentBase
{
    #region 私有变量

    /// <summary>
    /// 道具数据来自的图集
    /// </summary>
    UIAtlas m_Atlas;
    /// <summary>
    /// 道具图标
    /// </summary>
    UISprite m_Icon;
    /// <summary>
    /// 道具的品质背景
    /// </summary>
    UISprite m_Quality;
    /// <summary>
    /// 道具的阶显示
    /// </summary>
    UILabel m_JieLabel;
    /// <summary>
    /// 道具的等级显示
    /// </summary>
    UILabel m_LevelLabel;
    /// <summary>
    /// 道具的星星背景
    /// </summary>
    GameObject m_StarRoot;
    /// <summary>
    /// 道具的选择背景
    /// </summary>
    GameObject m_Select;
    /// <summary>
    /// 道具的战力显示
    /// </summary>
    GameObject m_Combat;
    /// <summary>
    /// 道具的是否绑定
    /// </summary>
    GameObject m_Bind;
    /// <summary>
    /// 品质特效预制体
    /// </summary>
    GameObject m_QualityEffectPrefab;

    /// <summary>
    /// new标识
    /// </summary>
    public GameObject m_NewTitle;

    /// <summary>
    /// Passed to the equipment tip when this slot is clicked; set through IsShowBtn.
    /// </summary>
    private bool m_bIsShowBtn = false;
    private bool m_bIsEquiped = false;
    private bool m_IsSelect = false;
    /// <summary>
    /// InitAttr sets this to true; it is passed to the item tip to decide whether the source list
    /// is shown.
    /// </summary>
    private bool m_IsGetPath = false;
    /// <summary>
    /// 道具
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit m_Item;
    /// <summary>
    /// 道具数据
    /// </summary>
    private Tab_XingZhangItemBase m_XingZhangData;

    /// <summary>
    /// 品质特效脚本
    /// </summary>
    private QualityEffect m_QualityEffect;

    #endregion

    /// <summary>
    /// Reflects the last value SetSelect stored, which is false for an empty slot.
    /// </summary>
    public bool IsSelect
    {
        get { return m_IsSelect; }
    }

    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit Item
    {
        get
        {
            return m_Item;
        }
    }

    public Tab_XingZhangItemBase ItemData
    {
        get
        {
            return m_XingZhangData;
        }
    }
    void InitAttr()
    {
        m_IsGetPath = true;
    }

    /// <summary>
    /// Bindings are positional in the attribute lists; the atlas on object 0 supplies the icon
    /// sprites.
    /// </summary>
    void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> objList = attrList.m_lstGameObj;
        List<UILabel> lblList = attrList.m_lstLabel;
        List<UISprite> sprList = attrList.m_lstSprite;
        m_Atlas = objList[0].GetComponent<UIAtlas>();
        m_StarRoot = objList[1];
        m_Select = objList[2];
        m_Combat = objList[3];
        m_Bind = objList[4];
        m_QualityEffectPrefab = objList[5];
        m_NewTitle = objList[6];
 
        m_Icon = sprList[0];
        m_Quality = sprList[1];
        m_JieLabel = lblList[0];
        m_LevelLabel = lblList[1];
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
    }

    #region 外部接口

    /// <summary>
    /// A fresh unit holding only the Id is built when table data exists. If the lookup fails,
    /// m_Item keeps its old value but the data becomes null, so every update treats the slot as
    /// empty.
    /// </summary>
    public void ChangeItem(int nItemId)
    {
        m_XingZhangData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(nItemId);
        if (m_XingZhangData != null)
        {
            m_Item = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit();
            m_Item.Id = nItemId;
        }
        // InitQualityEffect runs before UpdateQuality so the effect child exists when
        // SetQualityEffect looks it up by name.
        InitQualityEffect();
        UpdateIcon();
        UpdateLevel();
        UpdateNewTitle();
        UpdateQuality();
        SetSelect(false);
    }

    public void ChangeItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit vItem)
    {
        // The data is reset first, so a null unit, or a unit whose Id has no table row, leaves the
        // slot shown as empty.
        m_XingZhangData = null;
        m_Item = vItem;
        if (vItem != null)
        {
            m_XingZhangData = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(vItem.Id);
        }
        InitQualityEffect();
        UpdateIcon();
        UpdateLevel();
        UpdateNewTitle();
        UpdateQuality();
        SetSelect(false);
    }

    public void SetSelect(bool bSelect)
    {
        // An empty slot is forced to false so its highlight never shows.
        if (m_Item == null || m_XingZhangData == null)
        {
            bSelect = false;
        }
        m_IsSelect = bSelect;
        if (m_Select != null)
        {
            m_Select.SetActive(m_IsSelect);
        }
    }
    #endregion

    #region UI界面更新
    /// <summary>
    /// 更新道具图标
    /// </summary>
    void UpdateIcon()
    {
        // The empty branch is taken when either field is null, so the next line always has table
        // data.
        if (m_Item == null || m_XingZhangData == null)
        {
            UIManager.SetAtlas(m_Icon, null);
            return;
        }

        UIManager.SetSprite(m_Icon, m_XingZhangData.Icon, m_Atlas);
    }

    /// <summary>
    /// 更新道具等级
    /// </summary>
    void UpdateLevel()
    {
        // Stars start hidden and appear only when the unit's Level is above 0; Level 3, for
        // example, shows "x3". The labels are touched only when both are bound.
        m_StarRoot.SetActive(false);
        if (m_Item == null || m_XingZhangData == null)
        {
            if (m_JieLabel != null && m_LevelLabel != null)
            {
                m_JieLabel.text = string.Empty;
                m_LevelLabel.text = string.Empty;
            }
        }
        else
        {
            if (m_JieLabel != null && m_LevelLabel != null)
            {
                // The step text comes from BenYuanData.GetJieLvl2 for the table's Step value.
                m_JieLabel.text = BenYuanData.GetJieLvl2(m_XingZhangData.Step);
                if (m_Item != null)
                {
                    if (m_Item.Level > 0)
                    {
                        m_StarRoot.SetActive(true);
                        m_LevelLabel.text = "x" + m_Item.Level;
                    }
                    else
                    {
                        m_LevelLabel.text = string.Empty;
                    }
                }
                else
                {
                    m_LevelLabel.text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// 更新new标识
    /// </summary>
    void UpdateNewTitle()
    {
        // The marker follows the unit's IsNew flag. Its first child sprite gets a fixed sprite
        // name, a 10-unit x offset and its pixel-perfect size.
        if (m_NewTitle != null)
        {
            if (m_Item != null)
            {
                m_NewTitle.SetActive(m_Item.IsNew);
                if (m_NewTitle.transform.childCount > 0)
                {
                    if (m_NewTitle.transform.GetChild(0) != null)
                    {
                        UISprite title = m_NewTitle.transform.GetChild(0).GetComponent<UISprite>();
                        title.spriteName = "JieYuanSymbol_03";
                        title.transform.localPosition = new Vector3(10,0,0);
                        title.type = UIBasicSprite.Type.Simple;
                        title.MakePixelPerfect();

                        // The tween is reused if present, and it loops over 3 seconds between full
                        // and 0.8 scale, shaped by the curve, ignoring time scale.
                        TweenScale tween = title.GetComponent<TweenScale>();
                        if (tween == null)
                        {
                            tween = title.gameObject.AddComponent<TweenScale>();
                        }
                        if (tween)
                        {
                            tween.from = Vector3.one;
                            tween.to = Vector3.one * .8f;
                            tween.updateTable = false;
                            tween.duration = 3;
                            tween.style = UITweener.Style.Loop;
                            tween.delay = 0;
                            tween.ignoreTimeScale = true;
                            tween.animationCurve = new AnimationCurve(
                                new Keyframe(0f, 0f, 0f, 0f), 
                                new Keyframe(0.0575f, 1f, 1.000017f, 1.000017f), 
                                new Keyframe(0.115f, 0f, 0.3916025f, 0.3916025f), 
                                new Keyframe(0.1725f, 1f, 0.7933006f, 0.7933006f), 
                                new Keyframe(0.23f, 0f, -0.0974769f, float.PositiveInfinity), 
                                new Keyframe(1.047363f, 0.0375061f, 1f, 1f)
                                );
                        }
                    }
                }
            }
            else
            {
                m_NewTitle.SetActive(false);
            }

        }
    }

    /// <summary>
    /// 更新品质，刷新品质特效
    /// </summary>
    void UpdateQuality()
    {
        // An empty slot hides the frame and clears the effect; otherwise the frame sprite is set
        // and the effect played.
        if (m_Item == null ||  m_XingZhangData == null)
        {
            m_Quality.enabled = false;
            ClearQualityEffect();
        }
        else
        {
            m_Quality.enabled = true;
            UIManager.SetItemQualityIcon(m_Quality, m_XingZhangData.Quality);
            SetQualityEffect();
        }
    }

    /// <summary>
    /// 初始化品质特效
    /// </summary>
    void InitQualityEffect()
    {
        // The child named "QualityEffect" is created once from the prefab and then found again by
        // that name. In either case its effect is cleared so a previous item's effect does not
        // linger. Without a prefab, no child is made, and the clear and set steps find nothing.
        if (m_QualityEffectPrefab != null)
        {
            Transform qualityEffectTransform = rootTransform.Find("QualityEffect");
            if (qualityEffectTransform == null)
            {
                GameObject qualityEffectObj = NGUITools.AddChild(rootObj, m_QualityEffectPrefab);
                qualityEffectObj.name = "QualityEffect";
                m_QualityEffect = CheckAndAddComp<QualityEffect>(qualityEffectObj);
                m_QualityEffect.ClearEffect();
            }
            else
            {
                m_QualityEffect = CheckAndAddComp<QualityEffect>(qualityEffectTransform.gameObject);
                m_QualityEffect.ClearEffect();
            }
        }
    }

    /// <summary>
    /// 清除品质特效
    /// </summary>
    void ClearQualityEffect()
    {
        // The lookup by name means this is a no-op until InitQualityEffect has created the child.
        Transform qualityEffectTransform = rootTransform.Find("QualityEffect");
        if (qualityEffectTransform != null)
        {
            QualityEffect qualityEffect = CheckAndAddComp<QualityEffect>(qualityEffectTransform.gameObject);
            if (qualityEffect != null)
            {
                qualityEffect.ClearEffect();
            }
        }
    }

    /// <summary>
    /// 创建并播放品质特效
    /// </summary>
    void SetQualityEffect()
    {
        Transform qualityEffectTransform = rootTransform.Find("QualityEffect");
        if (qualityEffectTransform != null)
        {
            QualityEffect qualityEffect = CheckAndAddComp<QualityEffect>(qualityEffectTransform.gameObject);
            if (qualityEffect != null && m_XingZhangData != null)
            {
                UIManager.SetItemQualityIcon(m_Quality, m_XingZhangData.Quality);
                // Drawn at the icon depth plus 3 so the effect renders above the icon.
                qualityEffect.SetQualityEffect(m_XingZhangData.Quality, 0, m_Icon.depth + 3);
            }
        }
    }
    #endregion

    #region 可调用的功能
    /// <summary>
    /// 控制属性丢失界面上的操作 替换 或 一键替换
    /// </summary>
    /// <param name="bFlag"></param>
    public void IsShowBtn(bool bFlag)
    {
        m_bIsShowBtn = bFlag;
    }

    /// <summary>
    /// 控制Tip的界面上的获取方式
    /// </summary>
    /// <param name="bFlag"></param>
    public void SetGetPath(bool bFlag)
    {
        m_IsGetPath = bFlag;
    }

    /// <summary>
    /// 控制战力上升的箭头方向
    /// </summary>
    /// <param name="bFlag"></param>
    public void IsShowCombatArraw(bool bFlag)
    {
        // Toggles the combat object directly, with no null check, unlike the other widgets.
        m_Combat.SetActive(bFlag);
    }
    #endregion

    #region 点击事件

    /// <summary>
    /// 控件 按下
    /// </summary>
    public void OnBtnOnClick()
    {
        // The sound plays even for an empty slot, which then returns before any selection state
        // changes.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_XingZhangData == null)
        {
            return;
        }
        // The previous slot loses its highlight before this slot becomes the current one.
        if (GameManager.gameManager.PlayerDataPool.XingZhangItemCtrl != null)
        {
            GameManager.gameManager.PlayerDataPool.XingZhangItemCtrl.SetSelect(false);
        }
        // TipXingZhangItem.Init reads both of these shared values, so they must be set before any
        // tip opens.
        GameManager.gameManager.PlayerDataPool.XingZhangItemCtrl = this;
        GameManager.gameManager.PlayerDataPool.TipXingZhangItem = m_Item;
        // Component 0 opens the item tip. Other values are treated as equipment and compared
        // against equipped pieces.
        if (m_XingZhangData.Component == 0)
        {
            bool isLift = true;
            // The position is converted into the UIRoot's local space, with the origin at the
            // centre. A slot in the right half opens the tip to its left, offset by half the frame
            // width, and the tip's top aligns with the frame's top. For example, x=300 with an
            // 80-wide frame gives x=260 and isLift false.
            Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
            if (pos.x > 0)
            {
                pos.x = pos.x - m_Quality.width / 2f;
                isLift = false;
            }
            else
            {
                pos.x = pos.x + m_Quality.width / 2f;
            }
            pos.y = pos.y + m_Quality.height / 2f;
            PopTip.Instance.ToPopXingZhangItemTip(pos, isLift, m_IsGetPath);
        }
        else 
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit vSameEquip = null;
            if (IsEquipSame(out vSameEquip))
            {
                if(vSameEquip != null)
                {
                    // The comparison window is set up in the ShowUI callback, after the window
                    // exists. It pairs the equipped piece with this item.
                    UIManager.ShowUI(460, (bool bSync, object[] vParam) => {
                        GameObject obj = UIManager.GetUIByUIInfo(460);
                        if (obj != null)
                        {
                            TipXingZhangEquipCompare vCompare = CheckAndAddComp<TipXingZhangEquipCompare>(obj);
                            vCompare.InitCompare(vSameEquip, m_Item);
                        }
                    });
                }
            }
            else
            {
                // Same placement rule as the item tip, but it opens the equipment tip and passes
                // m_bIsShowBtn.
                bool isLift = true;
                Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(rootTransform.position);
                if (pos.x > 0)
                {
                    pos.x = pos.x - m_Quality.width / 2f;
                    isLift = false;
                }
                else
                {
                    pos.x = pos.x + m_Quality.width / 2f;
                }
                pos.y = pos.y + m_Quality.height / 2f;
                PopTip.Instance.ToPopXingZhangEquipTip(pos, isLift, m_bIsShowBtn);
            }
        }
    }

    /// <summary>
    /// Scans the equipped list in order and returns the first piece whose table Component matches
    /// this item's and whose Guid differs. An equipped copy of this same item therefore never
    /// matches itself, and entries without table data are skipped.
    /// </summary>
    private bool IsEquipSame(out GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit vSameEquip)
    {
        bool bFlag = false;
        vSameEquip = null;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit> tlist = GameManager.gameManager.PlayerDataPool.XingZhangData.EquipList;
        for (int i = 0; i < tlist.Count; ++i)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit unit = tlist[i];
            Tab_XingZhangItemBase data = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(unit.Id);
            if(data != null && data.Component == m_XingZhangData.Component && m_Item.Guid != unit.Guid)
            {
                vSameEquip = tlist[i];
                bFlag = true;
                break;
            }
        }
        return bFlag;
    }
    #endregion
}

/*
 * A pop-up tip for one passive skill. Init fills the icon, name and a level or lock label, then
 * one or two description blocks. The first block is the current level; the second is the next or
 * highest level, found by walking consecutive passive-skill ids. UpdateSize sizes the background
 * from label heights and places the tip beside the given point, clamped at the bottom and, when
 * opening right, at the right edge. ScaleEffect sets the pivot side and a short pop-in scale
 * tween. Update closes the tip when a fresh touch lands outside the background.
 */
using UnityEngine;

public class TipShengLingSkillItem : ComponentBase
{
    private UISprite m_SkillIcon;

    private UILabel m_SkillName;

    private UILabel m_SKillLimit;

    private GameObject m_SkillRoot1;

    private UILabel m_SkillDesc1;

    private UILabel m_DescLabel1;

    private GameObject m_SkillRoot2;

    private UILabel m_SkillDesc2;

    private UILabel m_DescLabel2;

    private UIWidget m_AnchorWidget;

    private UISprite m_BgIcon;

    /// <summary>
    /// True only when the skill is at its highest level and a single block is shown. UpdateSize
    /// reads it, so Init sets it before calling UpdateSize.
    /// </summary>
    private bool m_IsJustOne;

    private void InitInspector()
    {
        // The attribute list must hold these eleven widgets in slots 0 to 10, in this order.
        var itemAttr = GetAttrList();
        var infoList = itemAttr.m_lstGameObj;

        m_SkillIcon = infoList[0].GetComponent<UISprite>();
        m_SkillName = infoList[1].GetComponent<UILabel>();
        m_SKillLimit = infoList[2].GetComponent<UILabel>();

        m_SkillRoot1 = infoList[3];
        m_SkillDesc1 = infoList[4].GetComponent<UILabel>();
        m_DescLabel1 = infoList[5].GetComponent<UILabel>();

        m_SkillRoot2 = infoList[6];
        m_SkillDesc2 = infoList[7].GetComponent<UILabel>();
        m_DescLabel2 = infoList[8].GetComponent<UILabel>();

        m_AnchorWidget = infoList[9].GetComponent<UIWidget>();
        m_BgIcon = infoList[10].GetComponent<UISprite>();
    }

    #region 1.动画初始化
    /// <summary>
    /// A tip opening right grows from its top-left corner; one opening left grows from its
    /// top-right. Each child is shifted half the anchor width toward the open side, e.g. width 400
    /// puts the children at x = 200 or -200.
    /// </summary>
    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            TweenScale mScaleComp;
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;

                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0, 0);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;

                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0, 0);
                }
            }
            // An existing tween is reused and reconfigured to scale from zero to full size in 0.25
            // seconds, unaffected by Time.timeScale.
            mScaleComp = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (mScaleComp == null)
            {
                mScaleComp = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            mScaleComp.from = Vector3.zero;
            mScaleComp.to = new Vector3(1, 1, 1);
            mScaleComp.style = UITweener.Style.Once;
            mScaleComp.duration = 0.25f;
            mScaleComp.delay = 0;
            mScaleComp.ignoreTimeScale = true;
            mScaleComp.animationCurve = new AnimationCurve(new Keyframe(0, 0.001708984f, 2.513753f, 2.513753f), new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f), new Keyframe(1, 1, 0.09053117f, 0.09053117f));
        }
    }
    #endregion

    public override void Awake()
    {
        m_IsJustOne = false;
        InitInspector();
    }

    public override void Dispose()
    {
        m_SkillIcon = null;
        m_SkillName = null;
        m_SKillLimit = null;

        m_SkillRoot1 = null;
        m_SkillDesc1 = null;
        m_DescLabel1 = null;

        m_SkillRoot2 = null;
        m_SkillDesc2 = null;
        m_DescLabel2 = null;

        m_AnchorWidget = null;
        m_BgIcon = null;
    }

    public override void Update()
    {
        CheckToClose();
    }

    #region 2.初始化界面

    public void Init(Vector3 pos, bool bIsRight, bool bIsLock, Shark.Tab_ShengLingSkill vData)
    {
        // The pivot and tween are configured before the lookup, so this happens even when the
        // method returns early.
        ScaleEffect(bIsRight);
        var mPassiveSkill = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(vData.PassiveSkillId);
        if (mPassiveSkill == null)
        {
            return;
        }


        m_SkillIcon.spriteName = mPassiveSkill.Icon;
        m_SkillName.text = mPassiveSkill.Name;
        if (bIsLock)
        {
            m_SKillLimit.text = StrDictionary.GetSimpleString(1662360);
        }
        else
        {
            m_SKillLimit.text = "Lv." + vData.SkillLevel;
        }


        // vFullLevel is the highest level in this skill's id chain and vNextDataFull its passive
        // row. bIsFull means the current level already equals that highest level.
        var vFullLevel = 0;
        Shark.Tab_PassiveSkillBase vNextDataFull = null;
        var bIsFull = IsFullLevel(vData, out vFullLevel, out vNextDataFull);

        //Item = 当前等级技能描述
        //LockItem = 下一等级描述
        m_SkillRoot1.SetActive(false);
        // Both blocks start hidden so only the blocks chosen below show, even when the tip is
        // reused.
        m_SkillRoot2.SetActive(false);
        if (bIsLock)
        {
            m_IsJustOne = false;
            m_SkillRoot1.SetActive(true);

            //Item
            m_SkillDesc1.text = StrDictionary.GetSimpleString(1662361);
            m_DescLabel1.text = StrDictionary.GetClientDictionaryString("#{" + mPassiveSkill.SkillDescId + "}");

            //LockItem = 下一等级描述
            m_SkillRoot2.SetActive(true);
            //Item
            m_SkillDesc2.text = StrDictionary.GetSimpleString(1662362) + vFullLevel;
            m_DescLabel2.text = StrDictionary.GetClientDictionaryString("#{" + vNextDataFull.SkillDescId + "}");
        }
        else if (bIsFull)
        {
            // Maxed skills show only the current-level block.
            m_IsJustOne = true;
            m_SkillRoot1.SetActive(true);
            m_SkillDesc1.text = StrDictionary.GetSimpleString(1662363) + vData.SkillLevel;
            m_DescLabel1.text = StrDictionary.GetClientDictionaryString("#{" + mPassiveSkill.SkillDescId + "}");
        }
        //已解锁技能
        else
        {
            m_IsJustOne = false;
            m_SkillRoot1.SetActive(true);
            m_SkillDesc1.text = StrDictionary.GetSimpleString(1662363) + vData.SkillLevel;
            m_DescLabel1.text = StrDictionary.GetClientDictionaryString("#{" + mPassiveSkill.SkillDescId + "}");
            // When the next level is the highest, the row from IsFullLevel is reused; otherwise
            // the next row is read as PassiveSkillId + 1. E.g. level 2 with max 5 shows level 3
            // from id + 1, while level 4 with max 5 shows level 5 from vNextDataFull.
            if (vData.SkillLevel + 1 == vFullLevel)
            {
                m_SkillRoot2.SetActive(true);
                m_SkillDesc2.text = StrDictionary.GetSimpleString(1662362) + vFullLevel;
                m_DescLabel2.text = StrDictionary.GetClientDictionaryString("#{" + vNextDataFull.SkillDescId + "}");
            }
            else
            {

                vNextDataFull = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(vData.PassiveSkillId + 1);
                m_SkillRoot2.SetActive(true);
                m_SkillDesc2.text = StrDictionary.GetSimpleString(1662364) + (vData.SkillLevel + 1);
                m_DescLabel2.text = StrDictionary.GetClientDictionaryString("#{" + vNextDataFull.SkillDescId + "}");
            }
        }

        // Called last, because the label heights depend on the texts set above.
        UpdateSize(pos, bIsRight);
    }

    /// <summary>
    /// Starting at PassiveSkillId + 1, adds one level for each consecutive id with a passive row
    /// and keeps the last row found. It stops at the first missing id or after 100 steps. E.g. id
    /// 500 at level 2 with 501 and 502 present and 503 missing gives nLevel 4, row 502 and false.
    /// With 501 missing, nLevel stays 2, vNextData stays null and the result is true.
    /// </summary>
    private bool IsFullLevel(Shark.Tab_ShengLingSkill vData, out int nLevel, out Shark.Tab_PassiveSkillBase vNextData)
    {
        var result = false;
        nLevel = vData.SkillLevel;
        vNextData = null;
        var nextSkillId = vData.PassiveSkillId + 1;
        for (int i = 0; i < 100; i++)
        {
            var vNextPassiveData = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(nextSkillId);
            if (vNextPassiveData == null)
            {
                break;
            }

            vNextData = vNextPassiveData;
            nextSkillId++;
            nLevel++;
        }
        if (vData.SkillLevel == nLevel)
        {
            result = true;
        }
        return result;
    }
    #endregion

    #region 3.更新界面

    /// <summary>
    /// Height is a 175 base plus the first description height plus 25 padding. With a second block
    /// it also adds a 15 gap, a 25 header and the second description height, and moves the second
    /// block below the first. E.g. heights 60 and 40 give 175 + 60 + 15 + 25 + 40 + 25 = 340.
    /// </summary>
    public void UpdateSize(Vector3 pos, bool bIsRight)
    {
        var width = m_BgIcon.width;
        var height = 175;
        if (m_IsJustOne)
        {
            height += m_DescLabel1.height;
        }
        else
        {
            height += m_DescLabel1.height;
            height += 15;
            m_SkillRoot2.transform.localPosition = new Vector3(0, -(m_DescLabel1.height + 15 + 25), 0);
            height += 25;
            height += m_DescLabel2.height;
        }

        height += 25;

        // Moving half the background width from the slot edge centres the tip on the side it opens
        // toward.
        if (bIsRight)
        {
            pos.x += width / 2;
        }
        else
        {
            pos.x -= width / 2;
        }
        m_BgIcon.height = height;
        var mUiRoot = UIRoot.list[0];
        if (mUiRoot == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        // With the root centred at the origin, pos.y + half is the distance above the bottom edge.
        // If that is less than the tip height, pos.y is raised. E.g. manualHeight 720, height 340
        // and pos.y -200 give 160 < 340, so pos.y becomes -20.
        var half = mUiRoot.manualHeight / 2;
        if (pos.y + half < m_BgIcon.height)
        {
            pos.y = m_BgIcon.height - half;
        }
        var screenRight = mUiRoot.manualWidth / 2;
        // Only right-opening tips are clamped, against half of manualWidth; left-opening tips get
        // no left-edge clamp.
        if (bIsRight && pos.x + width / 2 > screenRight)
        {
            pos.x = screenRight - width / 2;
        }
        rootTransform.localPosition = pos;
    }
    #endregion

    #region 4.事件处理

    /// <summary>
    /// Runs every frame from Update. A moving, stationary or ended touch keeps the tip open for
    /// that frame. Otherwise, the tip closes unless a began or cancelled touch hits the background.
    /// </summary>
    public void CheckToClose()
    {
        if (Input.touchCount > 0)
        {
            var isClose = true;
            for (int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Stationary)
                {
                    isClose = false;
                    break;
                }
                // Only a hit on the background's own collider counts; hits on any other collider,
                // including the tip's other widgets, are ignored.
                var hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
                foreach (var vHit in hits)
                {
                    if (vHit.collider.gameObject == m_BgIcon.gameObject)
                    {
                        isClose = false;
                        break;
                    }
                }
                if (!isClose)
                {
                    break;
                }
            }
            if (isClose)
            {
                ClosePopItemUI();
            }
        }
    }

    public void ClosePopItemUI()
    {
        UIManager.CloseUI(417);
    }
    #endregion
}

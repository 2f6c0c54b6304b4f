/*
 * Shows a pop-up tip for an item whose common-item row points at a star-soul unit row, and closes
 * it on an outside tap. Awake fills the fields from inspector lists. InitItem then reads the tip
 * item from the player data pool, fills the name, item slot, description, source text and skill
 * rows, and calls UpdateSize. UpdateSize stacks those sections and places the panel beside the
 * given point. Every frame, Update checks new touches and closes the UI when none lands on the
 * panel background or the remembered button object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Shark;

public class TipSuiCong : ComponentBase
{
    private GameObject m_Skill;
    private GameObject m_SkillRoot;
    private UIWidget m_AnchorWidget = null;

    private UIItemCtrl m_SuiCongCtrl;
    private UILabel m_SuiCongName;
    private UILabel m_ItemDesc;
    private UILabel m_GetPath;
    private UISprite m_QualityBg;
    private CItem m_SelectItem;

    private GameObject m_ButtonGo;
    private UIItemCtrl m_ItemCtrl;

    /// <summary>
    /// Fields are taken from the attribute lists by fixed index, so the inspector order must match.
    /// Game objects 0–4 are the skill section, skill root, anchor, item slot and its quality
    /// effect. Labels 0–2 are the name, description and source text, and sprite 0 is the quality
    /// background.
    /// </summary>
    void InitInspector()
    {
        AttributeList temp = GetAttrList();
        List<GameObject> temp_GO = temp.m_lstGameObj;
        List<UILabel> temp_Label = temp.m_lstLabel;
        List<UISprite> temp_Sprite = temp.m_lstSprite;

        m_Skill = temp_GO[0];
        m_SkillRoot = temp_GO[1];
        m_AnchorWidget = temp_GO[2].GetComponent<UIWidget>();

        m_SuiCongCtrl = CheckAndAddComp<UIItemCtrl>(temp_GO[3]);
        m_SuiCongCtrl.SetQualityEffect(temp_GO[4]);

        m_SuiCongName = temp_Label[0];
        m_ItemDesc = temp_Label[1];
        m_GetPath = temp_Label[2];
        m_QualityBg = temp_Sprite[0];
    }

    public override void Awake()
    {
        InitInspector();
    }

    public override void Update()
    {
        CheckToClose();
    }

    /// <summary>
    /// Pivots the anchor toward the side the tip opens on and moves each child by half the anchor
    /// width, so the scale-in grows away from that edge. For example, a width of 401 (integer
    /// division gives 200) puts the children at x = 200 when opening right and x = -200 when
    /// opening left.
    /// </summary>
    private void ScaleEffect(bool bIsRight)
    {
        if(m_AnchorWidget != null)
        {
            if(bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                for(int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0, 0);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
                for(int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0, 0);
                }
            }
            
            // Reuses an existing TweenScale or adds one, so repeated shows don't stack tweens on
            // the anchor.
            TweenScale tween = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if(tween == null)
            {
                tween = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }

            tween.from = Vector3.zero;
            tween.to = new Vector3(1,1,1);
            tween.style = UITweener.Style.Once;
            tween.duration = 0.25f;
            tween.delay = 0;
            tween.ignoreTimeScale = true;
            //动作细节
            tween.animationCurve = new AnimationCurve(new Keyframe(0f, 0.001708984f, 2.513753f, 2.513753f), new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f), new Keyframe(1f, 1f, 0.09053117f, 0.09053117f));
        }
    }

    /// <summary>
    /// The tween is set up before any data lookup. If the unit row is missing, the method returns
    /// after logging, leaving text from the previous show and skipping layout.
    /// </summary>
    public void InitItem(Vector3 vPos, bool bIsRight)
    {
        ScaleEffect(bIsRight);
        m_SelectItem = GameManager.gameManager.PlayerDataPool.TipItem;

        // The second use parameter of the item's common-item row is used as the id of the
        // star-soul unit row.
        Tab_StarSoulUnitBase vSuiCongTab = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(m_SelectItem.GetCommonItemTab.UseParamSec);
        if(vSuiCongTab == null)
        {
            Debug.LogError("vSuiCongTab Is Null!");
            return;
        }

        // Keeps the item control's root object so that CheckToClose treats touches on it as inside
        // the tip.
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.ItemCtrl;

        if(m_ItemCtrl != null)
        {
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }

        m_SuiCongName.text = vSuiCongTab.Name;
        m_SuiCongCtrl.ChangeItem(m_SelectItem);
        m_ItemDesc.text = GetPopItemSummaryContent(m_SelectItem.GetCommonItemTab);
        m_QualityBg.spriteName = PopTip.GetQualityBg(m_SelectItem.GetQuality());

        Tab_GetPathInfo vGetPath = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(m_SelectItem.GetCommonItemTab.GetPathID);
        // When no source row exists for the path id, the source label keeps whatever text it had.
        if(vGetPath != null)
        {
            m_GetPath.text = StrDictionary.GetClientDictionaryString("#{" + vGetPath.NoPathID + "}");
        }

        InitSkill(vSuiCongTab);

        UpdateSize(vPos, bIsRight);
    }

    /// <summary>
    /// Swaps one colour tag for another and turns both "#r" and literal backslash-n sequences into
    /// real line breaks.
    /// </summary>
    private string GetPopItemSummaryContent(Shark.Tab_CommonItem select_item)
    {
        return (select_item.Tips.Replace("[43596b]", "[C4C4C4]").Replace("#r", "\n").Replace("\\n", "\n"));
    }

    /// <summary>
    /// Skill entry i drives the i-th child of the skill root, and the entry -1 hides that slot. The
    /// root needs at least as many children as the list has entries, or GetChild throws. If either
    /// table lookup fails, the slot stays active with its earlier icon and text.
    /// </summary>
    private void InitSkill(Tab_StarSoulUnitBase vSuiCongTab)
    {
        List<int> skillList = vSuiCongTab.SkillList;

        for(int i = 0; i < skillList.Count; i++)
        {
            GameObject temp_Skill = m_SkillRoot.transform.GetChild(i).gameObject;

            if(skillList[i] != -1)
            {
                temp_Skill.SetActive(true);
                Tab_StarSoulSkill skillData = DataInstance<Tab_StarSoulSkill>.Instance.GetDataById(skillList[i]);
                if(skillData != null)
                {
                    Tab_PassiveSkillBase vPassiveSkillTab = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(skillData.PassiveSkillId);
                    if(vPassiveSkillTab != null)
                    {
                        temp_Skill.transform.Find("Icon").GetComponent<UISprite>().spriteName = vPassiveSkillTab.Icon;
                        temp_Skill.transform.Find("Name").GetComponent<UILabel>().text = vPassiveSkillTab.Name;
                        temp_Skill.transform.Find("SkillDesc").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + vPassiveSkillTab.SkillDescId + "}");
                    }
                }
            }
            else
            {
                temp_Skill.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Stacks the sections downward with 25-unit gaps. For example, a description 100 high puts the
    /// source label at y = -125, and a source label 40 high then puts the skill section at -190.
    /// </summary>
    public void UpdateSize(Vector3 pos, bool bIsRight)
    {
        int itemDescHeight = m_ItemDesc.height + 25;
        m_GetPath.transform.localPosition = new Vector3(0, -itemDescHeight, 0);
        
        int getpathHeight = m_GetPath.height + 25+itemDescHeight;
        m_Skill.transform.localPosition = new Vector3(0, -getpathHeight, 0);

        // Each active slot positions the next child below itself. Its step is the description
        // height scaled by 42.5/25, so a height of 50 gives 85, which is raised to the 115
        // minimum. Short slots show "Line" and hide "TopSplitLine", and taller ones do the
        // reverse. An inactive slot does not move its successor.
        for (int i = 0; i < m_SkillRoot.transform.childCount - 1; i++)
        {
            GameObject tempSkill = m_SkillRoot.transform.GetChild(i).gameObject;
            GameObject tempNextSkill = m_SkillRoot.transform.GetChild(i + 1).gameObject;
            if (tempSkill.activeSelf)
            {
                float skillDesHeight = tempSkill.transform.Find("SkillDesc").GetComponent<UILabel>().height / 25.0f * 42.5f;
                if (skillDesHeight < 115)
                {
                    skillDesHeight = 115;
                    tempSkill.transform.Find("Line").gameObject.SetActive(true);
                    tempSkill.transform.Find("TopSplitLine").gameObject.SetActive(false);
                }
                else
                {
                    tempSkill.transform.Find("Line").gameObject.SetActive(false);
                    tempSkill.transform.Find("TopSplitLine").gameObject.SetActive(true);
                }

                tempNextSkill.transform.localPosition = new Vector3(0, tempSkill.transform.localPosition.y - skillDesHeight, 0);
            }

        }

        // The background height is fixed at 514 whatever the content size.
        int nHeight = 514;

        int screenWidth = rootObj.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().width;
        UISprite ButtonSprite = rootObj.transform.GetChild(0).GetChild(0).GetComponent<UISprite>();
        // Moves the panel by half the background width toward the side it opens on.
        if(bIsRight)
        {
            pos.x += screenWidth / 2;
        }
        else if(!bIsRight)
        {
            pos.x -= screenWidth / 2;
        }
        ButtonSprite.height = nHeight;

        UIRoot mRoot = UIRoot.list[0];
        if (mRoot == null)
        {
            Debug.LogError("UIRoot is null !");
        }

        // Raises the panel when its bottom would fall below the lower edge of the root's manual
        // height. For example, with a manual height of 720 the half is 360; y = -300 gives 60 <
        // 514, so y becomes 154 and the bottom sits at -360.
        int screenHeight = mRoot.manualHeight / 2;

        if(pos.y + screenHeight < ButtonSprite.height)
        {
            pos.y = ButtonSprite.height - screenHeight;
        }
        
        rootObj.transform.localPosition = pos;
    }

    /// <summary>
    /// Only touches in a phase other than Moved, Ended or Stationary are ray-tested. The first
    /// such-phase touch found stops the check for this frame, so the tip stays open.
    /// </summary>
    public void CheckToClose()
    {
        if(Input.touchCount > 0)
        {
            bool bIsFlag = true;
            Touch temp_touch;

            for(int i = 0; i < Input.touchCount; i++)
            {
                temp_touch = Input.GetTouch(i);

                if(temp_touch.phase == TouchPhase.Moved || temp_touch.phase == TouchPhase.Ended || temp_touch.phase == TouchPhase.Stationary)
                {
                    bIsFlag = false;
                    break;
                }

                RaycastHit[] objHit = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(temp_touch.position));
                for(int j = 0; j < objHit.Length; j++)
                {
                    RaycastHit rhHit = objHit[j];

                    // A hit on the background sprite or on the remembered button counts as inside
                    // and keeps the tip open.
                    if(rhHit.collider.gameObject == rootObj.transform.GetChild(0).GetChild(0).gameObject)
                    {
                        bIsFlag = false;
                        break;
                    }

                    if(m_ButtonGo != null)
                    {
                        if(rhHit.collider.gameObject == m_ButtonGo)
                        {
                            bIsFlag = false;
                            break;
                        }
                    }
                }

                if(!bIsFlag)
                {
                    break;
                }
            }

            if(bIsFlag)
            {
                ClosePopItemUI();
            }
        }
    }

    public void ClosePopItemUI()
    {
        // Closes the UI registered under id 284 through UIManager.
        UIManager.CloseUI(284);
    }
}

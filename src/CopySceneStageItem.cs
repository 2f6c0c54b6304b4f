/*
 * Drives one copy scene stage entry: either a plain text line or an icon row with a description,
 * plus a tip popup opened and closed by two buttons. Each public initialiser re-reads the widgets
 * from the AttributeList by fixed index before filling them. The popup content depends on the
 * player's current copy scene ID.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;
public class CopySceneStageItem : ComponentBase
{
    public UILabel m_DicLabel;
    public UILabel m_TipName;
    public UILabel m_TipInfo;
    public UILabel m_DicInfo;
    public UILabel m_wide1;
    public GameObject m_LablePanel;
    public GameObject m_IconPanel;
    public GameObject m_TipPanel;
    public GameObject m_CSLvl;
    public UISprite m_Inon;
    public UISprite m_TipIcon;
    public UISprite m_CSspriteBg;
    public UISprite m_wide2;
    public Tab_CopySceneStageDic vInfo;

    public override void Awake()
    {
        InitInspector();
    }

    private void InitInspector()
    {
        // Fixed positions in the AttributeList lists: at least 4 GameObjects, 5 labels, 2 buttons
        // and 4 sprites are needed, or indexing throws.
        AttributeList m_AttrList = GetAttrList();
        List<GameObject> GamObjList = m_AttrList.m_lstGameObj;
        m_LablePanel = GamObjList[0];
        m_IconPanel = GamObjList[1];
        m_TipPanel = GamObjList[2];
        m_CSLvl = GamObjList[3];
        List<UILabel> LabelList = m_AttrList.m_lstLabel;
        m_DicLabel = LabelList[0];
        m_TipName = LabelList[1];
        m_TipInfo = LabelList[2];
        m_DicInfo = LabelList[3];
        m_wide1 = LabelList[4];
        List<UIButton> ButtonList = m_AttrList.m_lstUIButton;
        // Clearing before adding keeps each button to one handler, since this method runs again
        // from each initialiser after Awake.
        ButtonList[0].onClick.Clear();
        ButtonList[1].onClick.Clear();
        ButtonList[0].onClick.Add(new EventDelegate(CloseTipBtn));
        ButtonList[1].onClick.Add(new EventDelegate(OpenTipsBtn));
        List<UISprite> spriteList = m_AttrList.m_lstSprite;
        m_Inon = spriteList[0];
        m_TipIcon = spriteList[1];
        m_CSspriteBg = spriteList[2];
        m_wide2 = spriteList[3];
    }


    public void CloseTipBtn()
    {
        m_TipPanel.SetActive(false);
    }

    public int Getwide1()
    {
        // Returns the widget height truncated to an int, e.g. 37.8 becomes 37.
        return (int)m_wide1.localSize.y;
    }

    public int Getwide2()
    {
        return (int)m_wide2.localSize.y;
    }

    public void InitTianDaoShengYuan()
    {
        InitInspector();
        // Five or more ranked players leaves the layout unchanged.
        if (GameManager.gameManager.PlayerDataPool.TianDaoShengYuanRank[GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_CountFriendJJC)].PlayerGuid.Count >= 5)
        {
            return;
        }
        m_CSspriteBg.bottomAnchor.Set(0f, -20f);
        // Shows the children for empty rank slots: with 2 ranked players, i runs 5, 4, 3 and
        // children 0, 1 and 2 are shown.
        for (int i = 5; i > GameManager.gameManager.PlayerDataPool.TianDaoShengYuanRank[GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_CountFriendJJC)].PlayerGuid.Count; i--)
        {
            m_CSLvl.gameObject.SetActive(true);
            m_CSLvl.transform.GetChild(5 - i).gameObject.SetActive(true);
        }
    }

    public void OpenTipsBtn()
    {
        // Only these two copy scene IDs fill and show the tip; any other scene leaves the popup as
        // it was. The name keys match those InitCopySceneStage uses for icon 1 and for the other
        // icons.
        if (GameManager.gameManager.PlayerDataPool.CopySceneId == 852)
        {
            m_TipInfo.text = Utils.GetClientDictionaryString_WithNameSex("#{56050}");
            m_TipName.text = StrDictionary.GetClientDictionaryString("#{1669145}");
            m_TipIcon.spriteName = "CopyIcon1";
            m_TipPanel.SetActive(true);
        }
        else if (GameManager.gameManager.PlayerDataPool.CopySceneId == 854)
        {
            m_TipInfo.text = Utils.GetClientDictionaryString_WithNameSex("#{56051}");
            m_TipName.text = StrDictionary.GetClientDictionaryString("#{1669210}");
            m_TipIcon.spriteName = "CopyIcon2";
            m_TipPanel.SetActive(true);
        }
    }

    public void InitCopySceneStage(string Str, int Index = -1)
    {
        InitInspector();
        // Index -1, the default, means text mode: Str is shown and the icon row is hidden. Any
        // other value is a row ID in the stage table, and Str is ignored.
        if (Index == -1)
        {
            m_DicLabel.text = Str;
            m_LablePanel.SetActive(true);
            m_IconPanel.SetActive(false);
        }
        else
        {
            Tab_CopySceneStageDic d = DataInstance<Tab_CopySceneStageDic>.Instance.GetDataById(Index);
            if (d == null)
            {
                // With no row, the panels keep whatever state they had before.
                return;
            }
            m_LablePanel.SetActive(false);
            m_IconPanel.SetActive(true);
            // The sprite name is built from the row, e.g. IconId 2 gives "CopyIcon2"; any IconId
            // other than 1 gets the second description.
            m_Inon.spriteName = "CopyIcon" + d.IconId;
            if (d.IconId == 1)
            {
                m_DicInfo.text = StrDictionary.GetClientDictionaryString("#{1669145}");
            }
            else
            {
                m_DicInfo.text = StrDictionary.GetClientDictionaryString("#{1669210}");
            }

        }
    }
}

/*
 * Fills a tip block with text from one season table row, appends a note when that season is not
 * the player's current one, and exposes the resulting height for layout. Awake must run before
 * InitInfo, because it binds the label and divider line from the first entry of each attribute
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

//额外信息提示Tip（目前用于显示赏金使命）
public class TipExtraInfo : ComponentBase
{
    UILabel m_Info;
    GameObject m_Line;

    public int BaseAttrHeight { get; set; }

    public override void Awake()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> goList = attrList.m_lstGameObj;
        List<UILabel> labelList = attrList.m_lstLabel;
        m_Info = labelList[0];
        m_Line = goList[0];
    }

    //初始化赏金使命开局Tip的信息
    public void InitInfo(int nSeasonId)
    {
        Shark.Tab_XingZhangSeasonBase season = Shark.DataInstance<Shark.Tab_XingZhangSeasonBase>.Instance.GetDataById(nSeasonId);
        // An unknown season id returns early, leaving the label text and BaseAttrHeight as they
        // were.
        if (season == null)
        {
            return;
        }
        int currentSeason = GameManager.gameManager.PlayerDataPool.XingZhangData.GetCurrentXingZhangSeason();
        m_Info.text = StrDictionary.GetClientDictionaryString("#{1663370}", season.Info);
        if (currentSeason != nSeasonId)
        {
            m_Info.text += StrDictionary.GetSimpleString(1663371);
        }
        BaseAttrHeight = m_Info.height + 20;
    }

    public void CloseLine()
    {
        m_Line.SetActive(false);
    }
}

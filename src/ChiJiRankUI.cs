/*
 * Builds a battle ranking list from the shared player list in the game manager's player data pool
 * and shows the main player's own rank. Awake takes the panel from the attribute list, wires the
 * close sprite, then fills the list once. Each row is a clone of a template object under the
 * panel. Rows for players not marked dead are added first and rows for dead players after them,
 * while every row keeps a rank number taken from its list index. Closing the panel goes through
 * the UI manager.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.LogicObj;

public class ChiJiRankUI : ComponentBase
{
    /// <summary>
    /// Root of the rank panel; the grid, the row template, the close sprite and the own-rank label
    /// are all found by child paths under it, so renaming those children in the prefab breaks the
    /// lookups.
    /// </summary>
    public GameObject m_RankPanel;


    public override void Awake()
    {
        // The first game object in the attribute list must be the rank panel; an empty list throws
        // here.
        List<GameObject> goList = GetAttrList().m_lstGameObj;
        m_RankPanel = goList[0];

        UIEventListener.Get(m_RankPanel.transform.Find("Panel/CloseSprite").gameObject).onClick = OnClickCloseRankUI;

        // Within this class the list is built only from Awake, so later changes to the player list
        // are not shown unless UpdateRankPanel runs again.
        UpdateRankPanel();
    }

    private void UpdateRankPanel()
    {
        // Clearing old rows first keeps a repeated call from stacking duplicate rows in the grid.
        NGUITools.DestroyChildren(m_RankPanel.transform.Find("PlayerList/ScrollView/Grid"));
        // Stays 0 when the main player's GUID matches no entry, and the own-rank label then shows
        // 0.
        int myRank = 0;
        // First pass: builds rows only for entries not marked dead, so they sit above every dead
        // player's row in the grid.
        for(int i = 0;i < GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Count; i++)
        {
           if(GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].PlayerGuid == ObjManager.Instance.MainPlayer.GUID)
                {
                    myRank = i+1;
                }
            if (!GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].IsDie)
            {
                // Clones the PlayerObj template under the grid; the clone is then activated so it
                // shows whatever the template's own active state is.
                GameObject go = NGUITools.AddChild(m_RankPanel.transform.Find("PlayerList/ScrollView/Grid").gameObject,
                        m_RankPanel.transform.Find("PlayerObj").gameObject);
                go.SetActive(true);

                // Decoration follows the list index, not the row's place in the grid: a dead
                // player at index 1 still gets the second-place sprite and bg5, although the row
                // is drawn after all survivors.
                if (i < 3)
                {
                    go.transform.Find("Rank/sprite").gameObject.SetActive(true);
                    go.transform.Find("Rank/label").gameObject.SetActive(false);
                    if (i == 0)
                    {
                        go.transform.Find("Rank/sprite").GetComponent<UISprite>().spriteName = "paiming_01";
                        go.transform.Find("Bg").GetComponent<UISprite>().spriteName = "bg4";
                    }
                    else if (i == 1)
                    {
                        go.transform.Find("Rank/sprite").GetComponent<UISprite>().spriteName = "paiming_02";
                        go.transform.Find("Bg").GetComponent<UISprite>().spriteName = "bg5";
                    }
                    else
                    {
                        go.transform.Find("Rank/sprite").GetComponent<UISprite>().spriteName = "paiming_03";
                        go.transform.Find("Bg").GetComponent<UISprite>().spriteName = "bg6";
                    }
                }
                else
                {
                    go.transform.Find("Rank/sprite").gameObject.SetActive(false);
                    go.transform.Find("Rank/label").gameObject.SetActive(true);
                    // Past the top three, the label shows index plus one and backgrounds alternate
                    // by index parity: index 3 shows "4" on bg2, index 4 shows "5" on bg1.
                    if (i % 2 == 0)
                    {
                        go.transform.Find("Rank/label").GetComponent<UILabel>().text = (i + 1).ToString();
                        go.transform.Find("Bg").GetComponent<UISprite>().spriteName = "bg1";
                    }
                    else
                    {
                        go.transform.Find("Rank/label").GetComponent<UILabel>().text = (i + 1).ToString();
                        go.transform.Find("Bg").GetComponent<UISprite>().spriteName = "bg2";
                    }
                }
                string worldName = GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].WorldName.ToString();
                go.transform.Find("Name").GetComponent<UILabel>().text = GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].PlayerName;
                go.transform.Find("CombatPower").GetComponent<UILabel>().text = GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].CombatPower.ToString();
                go.transform.Find("KillNum").GetComponent<UILabel>().text = GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].KillNum.ToString();
                go.transform.Find("WorldName").GetComponent<UILabel>().text = worldName;
                // In this pass IsDie is false, so the stage text comes from one of the two later
                // keys, chosen by IsRuMo.
                if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].IsDie)
                    go.transform.Find("Stage").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663201}");
                else if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].IsRuMo)
                    go.transform.Find("Stage").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663199}");
                else
                    go.transform.Find("Stage").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663200}");
            }
        }
        // Second pass: the same row build for entries marked dead, appended after all survivors;
        // it rechecks the main player's GUID and arrives at the same index-based rank.
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Count; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].PlayerGuid == ObjManager.Instance.MainPlayer.GUID)
            {
                myRank = i + 1;
            }
            if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].IsDie)
            {
                GameObject go = NGUITools.AddChild(m_RankPanel.transform.Find("PlayerList/ScrollView/Grid").gameObject,
                        m_RankPanel.transform.Find("PlayerObj").gameObject);
                go.SetActive(true);

                if (i < 3)
                {
                    go.transform.Find("Rank/sprite").gameObject.SetActive(true);
                    go.transform.Find("Rank/label").gameObject.SetActive(false);
                    if (i == 0)
                    {
                        go.transform.Find("Rank/sprite").GetComponent<UISprite>().spriteName = "paiming_01";
                        go.transform.Find("Bg").GetComponent<UISprite>().spriteName = "bg4";
                    }
                    else if (i == 1)
                    {
                        go.transform.Find("Rank/sprite").GetComponent<UISprite>().spriteName = "paiming_02";
                        go.transform.Find("Bg").GetComponent<UISprite>().spriteName = "bg5";
                    }
                    else
                    {
                        go.transform.Find("Rank/sprite").GetComponent<UISprite>().spriteName = "paiming_03";
                        go.transform.Find("Bg").GetComponent<UISprite>().spriteName = "bg6";
                    }
                }
                else
                {
                    go.transform.Find("Rank/sprite").gameObject.SetActive(false);
                    go.transform.Find("Rank/label").gameObject.SetActive(true);
                    if (i % 2 == 0)
                    {
                        go.transform.Find("Rank/label").GetComponent<UILabel>().text = (i + 1).ToString();
                        go.transform.Find("Bg").GetComponent<UISprite>().spriteName = "bg1";
                    }
                    else
                    {
                        go.transform.Find("Rank/label").GetComponent<UILabel>().text = (i + 1).ToString();
                        go.transform.Find("Bg").GetComponent<UISprite>().spriteName = "bg2";
                    }
                }
                string worldName = GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].WorldName.ToString();
                go.transform.Find("Name").GetComponent<UILabel>().text = GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].PlayerName;
                go.transform.Find("CombatPower").GetComponent<UILabel>().text = GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].CombatPower.ToString();
                go.transform.Find("KillNum").GetComponent<UILabel>().text = GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].KillNum.ToString();
                go.transform.Find("WorldName").GetComponent<UILabel>().text = worldName;
                // In this pass IsDie is true, so the first key is the one used.
                if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].IsDie)
                    go.transform.Find("Stage").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663201}");
                else if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].IsRuMo)
                    go.transform.Find("Stage").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663199}");
                else
                    go.transform.Find("Stage").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1663200}");
            }
        }
        // Reposition lays out the rows added above in grid order; without it the new children keep
        // their spawn positions.
        m_RankPanel.transform.Find("PlayerList/ScrollView/Grid").GetComponent<UIGrid>().Reposition();
        m_RankPanel.transform.Find("MyRank/Label").GetComponent<UILabel>().text =myRank.ToString();
    }
    
    
    /// <summary>
    /// The clicked object is not used; the panel is closed by its UIInfo entry.
    /// </summary>
    public void OnClickCloseRankUI(GameObject m_Go)
    {
        UIManager.CloseUI(UIInfo.ChiJiRankUI);
    }
}

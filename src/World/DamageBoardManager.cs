/*
 * A board is shown by reusing one from the free queue when possible; otherwise the asset manager
 * loads the prefab and the load callback activates the new board. Active boards stay in a list
 * until Update finds them older than BOARD_LIFE_TIME; then they are removed and queued for reuse.
 * A board whose activation fails goes straight to the free queue. The style list is static, shared
 * by every manager, and filled on the first show if nothing preloaded it.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

/// <summary>
/// The floating damage and attribute numbers of the active scene: boards are made from the damage
/// board prefab under the scene's board root, reused once they have faded, and styled by
/// Tab_DamageBoardType row (DamageBoardType, indexed by board type).
/// </summary>
public class DamageBoardManager
{
    private const string DAMAGEBOARD_PATH = "Prefab/Logic/DamageBoard";
    //飘字显示时长(秒),到时回收
    private const float BOARD_LIFE_TIME = 2f;

    //按类型索引的表格行,没有的为null
    private static List<Tab_DamageBoardType> m_DamageBoardType = new List<Tab_DamageBoardType>();
    public static List<Tab_DamageBoardType> DamageBoardType
    {
        get { return m_DamageBoardType; }
    }

    private GameObject m_BoardRoot = null;
    private List<DamageBoard> m_ActiveBoards = new List<DamageBoard>();
    private Queue<DamageBoard> m_FreeBoards = new Queue<DamageBoard>();

    public DamageBoardManager(GameObject objRoot)
    {
        m_BoardRoot = objRoot;
    }

    /// <summary>
    /// Reads the board styles by type (the row id is the board type).
    /// </summary>
    public static void PreloadDamageBoard()
    {
        // Clearing first lets a repeated preload rebuild the list instead of adding to it.
        m_DamageBoardType.Clear();
        Dictionary<int, Tab_DamageBoardType> dic = DataInstance<Tab_DamageBoardType>.Instance.GetData();
        if (null == dic)
        {
            return;
        }
        foreach (KeyValuePair<int, Tab_DamageBoardType> pair in dic)
        {
            // Negative ids cannot be list indexes, so they are skipped.
            if (pair.Key < 0)
            {
                continue;
            }
            // Pads with nulls so the list index equals the id: ids 0 and 3 give a list of four
            // entries with slots 1 and 2 null.
            while (m_DamageBoardType.Count <= pair.Key)
            {
                m_DamageBoardType.Add(null);
            }
            m_DamageBoardType[pair.Key] = pair.Value;
        }
    }

    public void ShowDamageBoard(int nType, string strValue, Vector3 pos, bool isPlayerSkill = true)
    {
        if (m_DamageBoardType.Count == 0)
        {
            PreloadDamageBoard();
        }
        // A type outside the list falls back to type 0 instead of being dropped.
        if (nType < 0 || nType >= m_DamageBoardType.Count)
        {
            nType = 0;
        }
        // If the list is still empty after preloading, the table gave no usable rows and nothing
        // is shown.
        if (m_DamageBoardType.Count == 0)
        {
            return;
        }
        if (m_FreeBoards.Count > 0)
        {
            ActiveBoard(m_FreeBoards.Dequeue(), new DamageBoardLoadInfo(nType, strValue, pos, isPlayerSkill));
            return;
        }
        // The load info travels through the task as param1 and comes back to OnLoadDamageBoard,
        // where the board is activated.
        GameManager.gameManager.ABManager.AddLoadTask(new PrefabLoadTask().CreateOne(DAMAGEBOARD_PATH, OnLoadDamageBoard, m_BoardRoot,
            new DamageBoardLoadInfo(nType, strValue, pos, isPlayerSkill)));
    }

    private void OnLoadDamageBoard(GameObject instGo, object param1, object param2, object param3)
    {
        DamageBoardLoadInfo vInfo = param1 as DamageBoardLoadInfo;
        // A failed load or a missing info object shows nothing and adds nothing to either
        // collection.
        if (null == instGo || null == vInfo)
        {
            return;
        }
        if (null != m_BoardRoot)
        {
            instGo.transform.parent = m_BoardRoot.transform;
        }
        DamageBoard vBoard = ComponetFactory.Inst.CheckAndCreateComponent<DamageBoard>(instGo);
        ActiveBoard(vBoard, vInfo);
    }

    private void ActiveBoard(DamageBoard vBoard, DamageBoardLoadInfo vInfo)
    {
        if (vBoard.ActiveDamageBoard(vInfo.Type, vInfo.Value, vInfo.Pos, vInfo.IsMenPaiSkill))
        {
            m_ActiveBoards.Add(vBoard);
        }
        else
        {
            m_FreeBoards.Enqueue(vBoard);
        }
    }

    public void Update()
    {
        // Walks backwards so that RemoveAt does not skip the next board.
        for (int i = m_ActiveBoards.Count - 1; i >= 0; --i)
        {
            DamageBoard vBoard = m_ActiveBoards[i];
            // With a 2 second life, a board shown at time 10 is recycled by the first Update after
            // time 12.
            if (Time.time - vBoard.ShowTime > BOARD_LIFE_TIME)
            {
                m_ActiveBoards.RemoveAt(i);
                vBoard.Remove();
                m_FreeBoards.Enqueue(vBoard);
            }
            else
            {
                // Live boards are advanced from here, so their LateUpdate runs only while this
                // Update is being called.
                vBoard.LateUpdate();
            }
        }
    }

    //属性变化飘字由属性变化面板(PropertyChangeLogic)逐条显示, 这里不留列表, 无可清除
    public void ClearAttrList()
    {
    }

    public void Clear()
    {
        // Empties both collections without calling Remove on the boards or destroying their
        // objects.
        m_ActiveBoards.Clear();
        m_FreeBoards.Clear();
    }
}

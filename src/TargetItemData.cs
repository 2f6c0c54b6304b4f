/*
 * One selectable row in the auto-find target list. It shows a name coloured by quality, swaps
 * backgrounds on selection, and has a fly-shoe button. The button path-finds to the row's minimap
 * entry, then selects that entry's NPC and starts auto combat.
 */
using Shark;
using UnityEngine;

public class TargetItemData : ComponentBase
{
    public GameObject m_selectedBg;
    public GameObject m_unSelectedBg;
    public UILabel m_selectedNameLabel;
    public UILabel m_unSelectedNameLabel;
    public UILabel m_levelRangeLabel;
    public Tab_MiniMap m_miniMapData;
    public GameObject m_flyShoe;

    string m_strName;
    float m_intPosX = 0;
    float m_intPosY = 0;
    float m_intPosZ = 0;

    bool m_bSelected = false;
    int m_type = 0;
    int m_npcId = 0;

    public override void Awake()
    {
        SetAttributes();
    }

    void SetAttributes()
    {
        AttributeList attributeList = this.rootObj.GetComponent<AttributeList>();
        m_selectedBg        = attributeList.m_lstGameObj[0];
        m_unSelectedBg      = attributeList.m_lstGameObj[1];
        m_selectedNameLabel = attributeList.m_lstGameObj[2].GetComponent<UILabel>();
        m_unSelectedNameLabel = attributeList.m_lstGameObj[3].GetComponent<UILabel>();
        m_levelRangeLabel = attributeList.m_lstGameObj[4].GetComponent<UILabel>();
        m_flyShoe = attributeList.m_lstGameObj[5];
        // The button is wired once in Awake through NGUI's EventDelegate list.
        m_flyShoe.GetComponent<UIButton>().onClick.Add(new EventDelegate(FlyShoeBtnOnClick));
    }

    public int Index { get; set; }

    public void SetTargetName(string sName, int nQuality)
    {
        m_strName = sName;
        m_selectedNameLabel.text = sName;
        m_unSelectedNameLabel.text = sName;
        // nQuality is 1-based into MiniMapData.arrColor. Example: quality 1 uses arrColor[0]. Zero
        // or an out-of-range quality still sets the name and leaves the colour unchanged.
        if (nQuality <= 0 || nQuality > MiniMapData.arrColor.Length)
        {
            return;
        }
        UIManager.SetLabelColor(m_selectedNameLabel, MiniMapData.arrColor[nQuality - 1]);
        UIManager.SetLabelColor(m_unSelectedNameLabel, MiniMapData.arrColor[nQuality - 1]);
    }

    public bool Selected
    {
        get
        {
            return m_bSelected;
        }
        set
        {
            m_bSelected = value;
            m_selectedBg.SetActive(value);
            m_unSelectedBg.SetActive(!value);
        }
    }

    public int Type
    {
        get
        {
            return m_type;
        }
        set
        {
            m_type = value;
        }
    }

    public void FlyShoeBtnOnClick()
    {
        if (!GameManager.gameManager.AutoSearch.CheckUseShoeCondition())
            return;
        UIManager.CloseUI(UIInfo.AutoFind);
        // m_miniMapData is a public field that this class never assigns. When it is null, the
        // click only closes the AutoFind UI.
        if (null != m_miniMapData)
            MiniMapFlyShoe(m_miniMapData.Id, true);
    }

    public static void MiniMapFlyShoe(int nMiniMapDataId, bool bUseShoe)
    {
        Tab_MiniMap miniMapData = DataInstance<Tab_MiniMap>.Instance.GetDataById(nMiniMapDataId);
        if (null != miniMapData)
        {
            // The path targets the minimap row's scene and its X and Z position. The row's NpcID
            // is passed in an object array that AutoSelectMonsterOnEnd reads back as objects[0].
            AutoSearchPoint searchData = new AutoSearchPoint(miniMapData.Scene, miniMapData.PosX, miniMapData.PosZ, 0, nMiniMapDataId, 0, bUseShoe, 1, -1);
            GameManager.gameManager.AutoSearch.BuildPath(searchData,true,true,2.0f,new AutoSearch.PathSearchDelegate(AutoSelectMonsterOnEnd),new object[]{ miniMapData.NpcID });
        }
    }

    public static void AutoSelectMonsterOnEnd(params object[] objects)
    {
        // The unboxing cast requires the first argument to be an int, as MiniMapFlyShoe supplies.
        int npcID = (int)objects[0];
        Tab_SceneNpc sceneNpcDataBase = DataInstance<Tab_SceneNpc>.Instance.GetDataById(npcID);
        if (null != sceneNpcDataBase)
        {
            Singleton<ObjManager>.GetInstance().MainPlayer.SelectNcp(sceneNpcDataBase.DataID);
            Singleton<ObjManager>.GetInstance().MainPlayer.EnterAutoCombat();
        }
    }
}

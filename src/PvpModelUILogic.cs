/*
 * Shows the player's current PK mode as a tinted label over a background sprite, and opens a list
 * for choosing another mode. InitAttr builds three parallel arrays indexed by mode position. It
 * must run before InitInspector, whose object reads are sized by m_PvpModel. Clicking a list child
 * sends a change request with the mode id and closes the panel. The label is refreshed from the
 * scene cache on BattleSceneInit, and these scene-level events are registered or dropped as this
 * component's own enable and disable broadcasts arrive.
 */
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using UnityEngine;
public class PvpModelUILogic : ComponentBase
{
    private UILabel m_PkName;

    private GameObject m_Triangle;

    private GameObject m_PkModelPanel;

    private GameObject m_Parent;

    private UISprite m_PkNameBg;

    private GameObject[] m_PvpModel;

    int[] m_PkModelId;
    string[] m_PkModelName;
    string[] m_PkModelNameBg;

    void InitAttr()
    {
        m_PvpModel = new GameObject[4];
        // Mode ids by position. The name and sprite arrays share the same positions, so position 1
        // pairs id 4 with the second name and "pk_qiangzhi".
        m_PkModelId = new int[] { 0, 4, 5 };
        m_PkModelName = new string[] { StrDictionary.GetClientDictionaryString("#{1669199}"), StrDictionary.GetClientDictionaryString("#{1669200}"), StrDictionary.GetClientDictionaryString("#{1669201}") };
        m_PkModelNameBg = new string[] { "pk_heping", "pk_qiangzhi", "pk_quanti" };
    }

    void InitInspector()
    {
        AttributeList atl = GetAttrList();
        List<GameObject> goList = atl.m_lstGameObj;
        List<UIButton> btnList = atl.m_lstUIButton;
        List<UISprite> spriteList = atl.m_lstSprite;
        List<UILabel> labelList = atl.m_lstLabel;
        m_PkName = labelList[0];
        m_Triangle = goList[0];
        m_PkModelPanel = goList[1];
        m_Parent = goList[2];
        m_PkNameBg = spriteList[0];
        for (int i = 0; i < m_PvpModel.Length; i++)
        {
            // The four mode objects come from consecutive inspector slots 3 to 6, after the
            // triangle, panel and parent.
            m_PvpModel[i] = goList[3 + i];
        }

        btnList[0].onClick.Add(new EventDelegate(ChangePkModeBtn));
        btnList[1].onClick.Add(new EventDelegate(CloseUIBtnOnClcik));
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
        InitPKModelList();
        // Called with the object's own name so the scene events are registered at startup without
        // waiting for an enable broadcast.
        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnComponentEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnComponentDisable, HandleOnDisable);
    }

    private void Start()
    {
        InitPkModelName();
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.ChangeMaxUIWndShape, CloseUIBtnOnClcik);
        CEventManager.Instance.RegisterEvent(EEventType.BattleSceneInit, InitPkModelName);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.ChangeMaxUIWndShape, CloseUIBtnOnClcik);
        CEventManager.Instance.UnRegisterEvent(EEventType.BattleSceneInit, InitPkModelName);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnComponentEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnComponentDisable, HandleOnDisable);
    }

    /// <summary>
    /// 初始化Pk模式
    /// </summary>
    void InitPkModelName()
    {
        int id = GameManager.gameManager.PlayerDataPool.EnterSceneCache.PkModelId;

        // Finds the position of the cached id; if no position matches, the label, sprite and tint
        // keep their previous look.
        for (int i = 0; i < m_PkModelId.Length; i++)
        {
            if (m_PkModelId[i] == id)
            {
                m_PkName.text = m_PkModelName[i];
                m_PkNameBg.spriteName = m_PkModelNameBg[i];

                switch (i)
                {
                    case 0:
                        m_PkName.gradientBottom = ixlavo.hotfix.Utils.GetColorByString("a1ff7c");
                        break;
                    case 1:
                        m_PkName.gradientBottom = ixlavo.hotfix.Utils.GetColorByString("64efff");
                        break;
                    case 2:
                        m_PkName.gradientBottom = ixlavo.hotfix.Utils.GetColorByString("ff4747");
                        break;
                }
                break;
            }
        }

        // The item list UI is closed whether or not a mode matched.
        UIManager.CloseUI(EUIType.PvpModelItemUI);
    }

    void InitPKModelList()
    {
        //Pk模式列表
        int nCount = m_Parent.transform.childCount;

        if (nCount > 0)
        {
            for (int i = 0; i < nCount; i++)
            {
                // Each child gets a PkModelItem set up with its position, plus a click handler.
                PkModelItem uLogic = this.CheckAndAddComp<PkModelItem>(m_Parent.transform.GetChild(i).gameObject);
                uLogic.InitItem(i);
                UIEventListener.Get(m_Parent.transform.GetChild(i).gameObject).onClick = ItemBtnOnClick;
            }
        }
    }

    public void ItemBtnOnClick(GameObject vObj)
    {
        // Child names must carry the mode position after an underscore. A name such as "Item_1"
        // sends id m_PkModelId[1] = 4, while a name with no second part, or a position outside 0
        // to 2, throws here.
        string[] strs = vObj.name.Split('_');
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangePkModel msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangePkModel();
        msg.PkModelId = m_PkModelId[int.Parse(strs[1])];
        NetworkSystem.Instance.SendMessage(msg);
        CloseUIBtnOnClcik();
    }

    /// <summary>
    /// The triangle is rotated 180 degrees while the panel is closed and reset to 0 while it is
    /// open.
    /// </summary>
    public void UpArrow()
    {
        m_Triangle.transform.rotation = Quaternion.Euler(0, 0, -180);
    }

    public void DownArrow()
    {
        m_Triangle.transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    public void ChangePkModeBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.ShowUI(EUIType.PvpModelItemUI);
    }

    public void PvpBtnOnClick()
    {
        m_PkModelPanel.SetActive(true);
        DownArrow();
    }

    public void CloseUIBtnOnClcik()
    {
        m_PkModelPanel.SetActive(false);
        UpArrow();
    }
}

/*
 * Drives one entry of a team-platform target list: a main button that may own an expandable list
 * of child buttons, one per sub-target, with titles taken from the Tab_TeamPlatform table. The
 * parameterless Init reads the target id stored by the four-argument Init and counts children
 * already created by AddChild, hiding the entry if the table says it has children but none exist.
 * A main click goes to the main callback when children exist, or otherwise acts as a child click
 * on the entry itself. A child click notifies the callback and marks that button selected.
 * Children are named by target id, which SetAutoMatch parses to place auto-match markers.
 */
using UnityEngine;
using Shark;

public class TeamPlatformItemUILogic : ComponentBase 
{
    public delegate void MainClick(GameObject go);
    public delegate void ChildClick(GameObject go);

    public GameObject ChildPrefab;
    public Transform ChildList;
    public UILabel Title;
    public GameObject AutoMatch;
    public UISprite Arrow;
    private float ActiveY = 7f;
    /// <summary>
    /// False after Init when the table marks this target as having children but none were added;
    /// the root object is hidden too in that case.
    /// </summary>
    private bool m_Active = true;
    public bool Active
    {
        get { return m_Active; } 
    }

    public bool IsShowingChild
    {
        get { return ChildList.gameObject.activeSelf; }
    }
    private bool init = false;
    private int TargetId = -1;
    private MainClick MainBtnClick;
    private ChildClick ChildBtnClick;
    /// <summary>
    /// Default title colors captured in Awake, restored by SetChildFalse after OnChildBtnClick
    /// recolors a selected button.
    /// </summary>
    private Color TitleColor = Color.white;
    private Color ChildTitleColor = Color.white;
    private float InActiveY = 0f;
    private string DefaultName = "";
    public override void Awake()
    {
        InitAttr();
        // Reads the root's own Title child and the child template's Title to record their colors
        // before any selection changes them.
        Transform child = rootTransform.Find("Title");
        if (child != null)
        {
            UILabel label = child.GetComponent<UILabel>();
            if (label != null)
            {
                TitleColor = label.color;
            }
        }

        child = ChildPrefab.transform.Find("Title");
        if (child != null)
        {
            UILabel label = child.GetComponent<UILabel>();
            if (label != null)
            {
                ChildTitleColor = label.color;
            }
        }
    }

    public override void Dispose()
    {
        ChildPrefab = null;
        ChildList = null;
        Title = null;
        AutoMatch = null;
        Arrow = null;
    }

    void InitAttr()
    {
        AttributeList attr = rootObj.GetComponent<AttributeList>();
        ChildPrefab = attr.m_lstGameObj[0];
        ChildList = attr.m_lstGameObj[1].transform;
        Title = attr.m_lstGameObj[2].GetComponent<UILabel>();
        AutoMatch = attr.m_lstGameObj[3];
        Arrow = attr.m_lstGameObj[4].GetComponent<UISprite>();

        // The root's UIButton runs OnMainButtonClick; children are wired through UIEventListener
        // in AddChild instead.
        EventDelegate.Add(rootObj.GetComponent<UIButton>().onClick, OnMainButtonClick);
    }

    public void Init()
    {
        Tab_TeamPlatform data = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(TargetId);
        // An entry declared as a parent with no added children is hidden, so AddChild calls must
        // come before this Init.
        if (data != null && data.ContainChild && ChildList.childCount <= 0)
        {
            rootObj.SetActive(false);
            m_Active = false;
        }
        else
        {
            m_Active = true;
        }
        
        if (Arrow != null)
        {
            // The arrow shows only for entries whose table row has children.
            Arrow.gameObject.SetActive(data != null && data.ContainChild);
        }

        string strName = null;
        if (data != null)
        {
            strName = data.Name;
        }
        else
        {
            strName = DefaultName;
        }
        UIManager.SetLabel(Title, strName);

        // Asks the parent UITable to lay out again, since this entry may have just been hidden.
        UITable table = rootTransform.parent.GetComponent<UITable>();
        if (table != null)
        {
            table.repositionNow = true;
        }
    }

    public void Init(int nId, MainClick mainClick, ChildClick childClick, string strDefault)
    {
        TargetId = nId;
        MainBtnClick = mainClick;
        ChildBtnClick = childClick;
        DefaultName = strDefault;
    }

    public void AddChild(int nTargetId)
    {
        Tab_TeamPlatform data = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(nTargetId);
        if (data == null)
        {
            return;
        }

        GameObject goChild = GameObject.Instantiate(ChildPrefab) as GameObject;
        if (goChild == null)
        {
            return;
        }
        // Naming the child by its target id lets SetAutoMatch match it against a target.
        goChild.name = nTargetId.ToString();
        Transform child = goChild.transform;
        child.parent = ChildList.transform;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;

        UIButton btn = goChild.GetComponent<UIButton>();
        if (btn != null)
        {
            // Clears the template's own button handlers so a child click reaches only
            // OnChildBtnClick.
            btn.onClick.Clear();
            UIEventListener.Get(goChild).onClick = OnChildBtnClick;
        }
      
        child = goChild.transform.Find("Title");
        if (child != null)
        {
            UIManager.SetLabel(child.GetComponent<UILabel>(), data.Name);
        }
    }

    public void OnMainBtnClick()
    {
        // With children, the click goes to the main callback; without them, the entry itself is
        // treated as the selected target.
        if (ChildList.childCount > 0)
        {
            MainBtnClick(rootObj);
            return;
        }

        OnChildBtnClick(rootObj);
    }

    public void OnMainButtonClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        OnMainBtnClick();
    }

    public void OnChildBtnClick(GameObject go)
    {
        // The callback is optional here; the button is then recolored and disabled so it shows as
        // selected until SetChildFalse resets it.
        if (ChildBtnClick != null)
        {
            ChildBtnClick(go);
        }

        Transform title = go.transform.Find("Title");
        if (title != null)
        {
            UIManager.SetLabelColor(title.GetComponent<UILabel>(), "[1C2832FF]");
        }

        UIButton btn = go.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = false;
        }
    }

    public void SetChildList(bool bActive)
    {
        if (ChildList.childCount <= 0)
        {
            return;
        }

        bool bCur = false;
        // bActive true toggles the list and false always closes it; for example, an open list with
        // bActive true gives bCur false, which closes it.
        if (bActive)
        {
           bCur = !ChildList.gameObject.activeSelf;
        }

        ChildList.gameObject.SetActive(bCur);

        if (Arrow != null)
        {
            // Flipped vertically while the list is open and horizontally while it is closed.
            Arrow.flip = bCur ? UIBasicSprite.Flip.Vertically : UIBasicSprite.Flip.Horizontally;
        }

        // The grid is laid out only when opening, since children may have been added while it was
        // hidden.
        if (bCur)
        {
            UIGrid grid = ChildList.GetComponent<UIGrid>();
            if (grid != null)
            {
                grid.Reposition();
            }
        }
    }

    public void SetAutoMatch(int nTargetId, bool bActive)
    {
        if (AutoMatch == null)
        {
            return;
        }

        Transform child = null;
        Transform autoMatch = null;
        int nId = -1;
        // The root marker shows only if the root's name parses as an id equal to nTargetId, that
        // id is non-negative and bActive is set; an unparsable name leaves the marker untouched.
        if (int.TryParse(rootObj.name, out nId))
        {
            AutoMatch.SetActive(bActive && nId == nTargetId && nTargetId >= 0 ? true : false);
        }
        
        // Child markers use the same name match; children whose names do not parse, or that lack
        // an AutoMatch node, are skipped.
        for (int i = 0; i < ChildList.childCount; ++i)
        {
            child = ChildList.GetChild(i);
            if (int.TryParse(child.name, out nId))
            {
                autoMatch = child.Find("AutoMatch");
                if (autoMatch != null)
                {
                    autoMatch.gameObject.SetActive(bActive && nId == nTargetId ? true : false);
                }
            }
        }
    }

    public void SetChildFalse()
    {
        // Undoes the selected state set by OnChildBtnClick on the root and every child: buttons
        // are re-enabled and titles return to the colors recorded in Awake.
        UIButton btn = rootObj.GetComponent<UIButton>();
        if (btn != null)
        {
            btn.isEnabled = true;
        }

        Transform title = rootTransform.Find("Title");
        if (title != null)
        {
            UILabel label = title.GetComponent<UILabel>();
            if (label != null)
            {
                label.color = TitleColor;
            }
        }

        for (int i = 0; i < ChildList.childCount; ++i)
        {
            Transform child = ChildList.GetChild(i);
            title = child.Find("Title");
            if (title != null)
            {
                UILabel label = title.GetComponent<UILabel>();
                if (label != null)
                {
                    label.color = ChildTitleColor;
                }
            }

            btn = child.GetComponent<UIButton>();
            if (btn != null)
            {
                btn.isEnabled = true;
            }
        }
    }
}

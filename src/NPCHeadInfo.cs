/*
 * Drives the floating name plate above an NPC. Awake binds up to thirteen widgets from the
 * AttributeList; slots 0 and 1 are required and slots 2 to 12 may be absent. Callers then push
 * state through the Update* methods: title text, sprite or effect, mission icon, hit points, scene
 * points and a countdown. The countdown is refreshed every frame from EndTime against server time.
 * ShowBlood and ResetHeadInfo switch between a bare health-bar view and the full plate.
 * PlayerHeadInfo extends it with slots 13 and up and moves the same title widgets.
 */
using Games.LogicObj;
using Shark;
using UnityEngine;

public class NPCHeadInfo : ComponentBase
{
    public UILabel m_LabelName;
    public UILabel m_labelTitle;
    public UISprite m_spriteTitle;
    public GameObject m_titleEffectPoint;
    public UILabel m_timelabel;
    public UISprite m_MissionBoard;

    public UILabel m_OwnerName;
    public UILabel m_ChameName;
    public UILabel m_RealName;

    public UISprite m_RedHp;
    public UISprite m_WhiteHp;
    public GameObject m_BloodObj;
    public UILabel m_ScenePoint;

    /// <summary>
    /// Not bound in Awake; it must be assigned externally before ShowBlood runs.
    /// </summary>
    public BillBoard m_BillBoard;
    /// <summary>
    /// Last title passed to UpdateTitle; IsEffectLoaded and the load callback compare against it,
    /// so they always see the newest title.
    /// </summary>
    private Tab_TitleBase m_CurTitleBase;
    /// <summary>
    /// Countdown end in server-time units (milliseconds, since UpdateTime divides the difference by
    /// 1000); -1 means no countdown.
    /// </summary>
    public long EndTime = -1;
    private string m_MissionCanAcceptedSprit;
    private string m_MissionDosingSprit;
    private string m_MissionCompletedSprit;

    private int m_BindServerId = -1;

    /// <summary>
    /// Values double as row ids in Tab_HeadIcon for the completed and accepted mission icons.
    /// </summary>
    private enum ENpcHeadIconType
    {
        Type_MissionCompleted = 0,
        Type_MissionAccepte = 1,
        Type_MissionDosing = 2,
        Type_CombatState = 3,
    }

    private string[] m_HeadIconTypeName;

    public override void Awake()
    {
        // Binds slot by slot; slots 2 to 12 are null-checked, so a prefab may omit them and the
        // matching field stays null.
        AttributeList attributeList = rootObj.GetComponent<AttributeList>();
        m_LabelName = attributeList.m_lstGameObj[0].GetComponent<UILabel>();
        m_labelTitle = attributeList.m_lstGameObj[1].GetComponent<UILabel>();
        if (attributeList.m_lstGameObj[2] != null)
            m_spriteTitle = attributeList.m_lstGameObj[2].GetComponent<UISprite>();
        if (attributeList.m_lstGameObj[3] != null)
            m_titleEffectPoint = attributeList.m_lstGameObj[3];
        if (attributeList.m_lstGameObj[4] != null)
            m_timelabel = attributeList.m_lstGameObj[4].GetComponent<UILabel>();
        if (attributeList.m_lstGameObj[5] != null)
            m_MissionBoard = attributeList.m_lstGameObj[5].GetComponent<UISprite>();

        if (attributeList.m_lstGameObj[6] != null)
            m_OwnerName = attributeList.m_lstGameObj[6].GetComponent<UILabel>();
        if (attributeList.m_lstGameObj[7] != null)
            m_ChameName = attributeList.m_lstGameObj[7].GetComponent<UILabel>();
        if (attributeList.m_lstGameObj[8] != null)
            m_RealName = attributeList.m_lstGameObj[8].GetComponent<UILabel>();

        if (attributeList.m_lstGameObj[9] != null)
            m_RedHp = attributeList.m_lstGameObj[9].GetComponent<UISprite>();
        if (attributeList.m_lstGameObj[10] != null)
            m_WhiteHp = attributeList.m_lstGameObj[10].GetComponent<UISprite>();
        if (attributeList.m_lstGameObj[11] != null)
            m_BloodObj = attributeList.m_lstGameObj[11];
        if (attributeList.m_lstGameObj[12] != null)
            m_ScenePoint = attributeList.m_lstGameObj[12].GetComponent<UILabel>();
    }

    /// <summary>
    /// m_spriteTitle is not cleared here, unlike the other widget references.
    /// </summary>
    public override void Dispose()
    {
        m_LabelName = null;
        m_labelTitle = null;
        m_titleEffectPoint = null;
        m_timelabel = null;
        m_MissionBoard = null;

        m_OwnerName = null;
        m_ChameName = null;
        m_RealName = null;

        m_RedHp = null;
        m_WhiteHp = null;
        m_BloodObj = null;
        m_ScenePoint = null;
        m_BillBoard = null;
    }

    public override void Update()
    {
        UpdateTime();
    }

    public void UpdateTitle(Tab_TitleBase vTitleBase, string strName, int nQuality)
    {
        // Text, quality colour and position are applied even when the title turns out to be a
        // sprite or effect, so the label is ready if the next title is a label type.
        m_labelTitle.text = strName;
        m_CurTitleBase = vTitleBase;
        Vector2 titleSize = m_labelTitle.GetComponent<UIWidget>().localSize;
        m_labelTitle.transform.localPosition = new Vector3(0, 50, 0);
        UIManager.Set1stLevelUILabelColorByQuality(m_labelTitle, nQuality);

        if (vTitleBase != null)
        {
            // Label-type titles show only the text and stop here; any previously spawned effect
            // stays under the hidden effect point.
            if (vTitleBase.Type == (int)eNpcTitleType.eNT_Label)
            {
                m_labelTitle.gameObject.SetActive(true);
                m_spriteTitle.gameObject.SetActive(false);
                m_titleEffectPoint.SetActive(false);
                return;
            }
            else
            {
                m_labelTitle.gameObject.SetActive(false);
                m_spriteTitle.gameObject.SetActive(true);
                m_titleEffectPoint.SetActive(true);
            }
            m_spriteTitle.spriteName = vTitleBase.Icon;
            m_spriteTitle.transform.localPosition = new Vector3(0, 100, 0);
            // The effect anchor sits 25 units right of the sprite; PlayerHeadInfo repeats this
            // offset whenever it moves the sprite.
            m_titleEffectPoint.transform.localPosition = m_spriteTitle.transform.localPosition + new Vector3(25, 0);

            //load effect

            if (!string.IsNullOrEmpty(vTitleBase.EffectName))
            {
                // An effect replaces the sprite rather than overlaying it.
                m_spriteTitle.gameObject.SetActive(false);

                // Already loaded and do not load again.
                if ( IsEffectLoaded() )
                {
                    return;
                }

                // Clears the old title's effect before requesting the new one so only one effect
                // child remains.
                NGUITools.DestroyChildren(m_titleEffectPoint.transform);
                EffectManager.Instance.CreateEffect("UIEffect/" + vTitleBase.EffectName, m_titleEffectPoint, 0, vTitleBase.EffectName, -1,LoadTitleEffectFinished);
            }
            else
            {
                // No effect for this title: any previous effect is removed and the plain sprite is
                // shown.
                NGUITools.DestroyChildren(m_titleEffectPoint.transform);
                m_spriteTitle.gameObject.SetActive(true);
            }
        }
        else
        {
            // Null checks are needed here because slots 2 and 3 are optional in Awake.
            if (m_spriteTitle != null)
            {
                m_spriteTitle.gameObject.SetActive(false);
            }

            if (m_titleEffectPoint != null)
            {
                m_titleEffectPoint.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// To judge the title effect is loaded.
    /// </summary>
    private bool IsEffectLoaded()
    {
        // Loaded means the effect point's first child is named after the current title's
        // EffectName, the name passed to CreateEffect.
        if ( m_CurTitleBase == null )
        {
            return false;
        }
        if (m_titleEffectPoint != null && m_titleEffectPoint.transform.childCount > 0 && m_titleEffectPoint.transform.GetChild(0).gameObject.name == m_CurTitleBase.EffectName)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Delegate to handle title effect load finished
    /// </summary>
    private void LoadTitleEffectFinished(GameObject vGo, object param)
    {
        // A null title means nothing is compared, so the loaded object is kept.
        if (m_CurTitleBase == null)
        {
            return;
        }

        // Destroys the new instance when the first child already carries the current title's
        // effect name, so a repeated load does not leave a second copy.
        if (IsEffectLoaded())
        {
            GameObject.Destroy(vGo);
        }
    }

    public void SetNameOutLineColor(Color vNameColor, Color vOwnerName)
    {
        // Sets the outline colour only; the text colour is unchanged.
        m_LabelName.effectColor = vNameColor;
        if (m_OwnerName != null)
        {
            m_OwnerName.effectColor = vOwnerName;
        }
    }

    public void UpdateMissionBoard(Obj_NPC vNpc)
    {
        // Board height depends on how many text lines sit above the name: both the "-1"-checked
        // name and the owner name raise it to 105, either one to 80, and with neither the position
        // is left as is.
        if (m_ChameName.text != "-1" && m_OwnerName.text != "")
        {
            m_MissionBoard.transform.localPosition = new Vector3(0, 105, 0);
        }
        else if (m_ChameName.text != "-1" || m_OwnerName.text != "")
        {
            m_MissionBoard.transform.localPosition = new Vector3(0, 80, 0);
        }

        // Hidden first so it only reappears when one of the rules below matches.
        m_MissionBoard.gameObject.SetActive(false);

        // A completed mission wins outright and returns, even when its icon row is missing.
        if( GameManager.gameManager.MissionManager.IsHaveMissionCompleted(vNpc) )
        {
            var data = DataInstance<Tab_HeadIcon>.Instance.GetDataById((int)ENpcHeadIconType.Type_MissionCompleted);
            if( data != null)
            {
                m_MissionBoard.spriteName = data.IconName;
                m_MissionBoard.MakePixelPerfect();
                m_MissionBoard.gameObject.SetActive(true);
            }
            return;
        }
        else
        {
            // An accepted mission sets the icon but falls through, so a role flag found below
            // replaces it.
            if( GameManager.gameManager.MissionManager.IsHaveMissionAccepted(vNpc))
            {
                var data = DataInstance<Tab_HeadIcon>.Instance.GetDataById((int)ENpcHeadIconType.Type_MissionAccepte);
                if (data != null)
                {
                    m_MissionBoard.spriteName = data.IconName;
                    m_MissionBoard.MakePixelPerfect();
                    m_MissionBoard.gameObject.SetActive(true);
                }
            }
        }

        // Each Tab_HeadIcon key is tested as a bit index in the NPC's HeadIconType; the first set
        // bit in table order decides the icon.
        var iter = DataInstance<Tab_HeadIcon>.Instance.GetData().GetEnumerator();
        while( iter.MoveNext() )
        {
            var data = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vNpc.RoleBaseId);
            if( data != null )
            {
                if( BitOperator.GetBitFlag(data.HeadIconType, iter.Current.Key) )
                {
                    m_MissionBoard.spriteName = iter.Current.Value.IconName;
                    m_MissionBoard.MakePixelPerfect();
                    m_MissionBoard.gameObject.SetActive(true);
                    return;
                }
            }           
        }

        m_MissionBoard.spriteName = "";
    }

    public void SetTimeName(long nTime)
    {
        // Shows the label and draws the first value immediately rather than waiting for the next
        // Update.
        EndTime = nTime;
        m_timelabel.gameObject.SetActive(true);
        UpdateTime();
    }

    private void UpdateTime()
    {
        if (m_timelabel == null)
            return;
        // No countdown is set.
        if (EndTime < 0)
            return;
        // Once the end time passes, updates stop and the label keeps its last drawn text.
        if (EndTime <= ServerTimeHelper.CurServerTime)
            return;

        // ShowBlood and ResetHeadInfo hide the label, which pauses the countdown without clearing
        // EndTime.
        if (!m_timelabel.gameObject.activeSelf)
            return;

        // Example: 65500 remaining gives 65 seconds, passed whole to the zero-padded formatter.
        SetTimeNameText((int)((EndTime - ServerTimeHelper.CurServerTime) / 1000));
    }

    private void SetTimeNameText(int nLeftTime)
    {
        string timeInfo = StrDictionary.GetClientDictionaryString("#{1669234}", UITool.GetTimeFromSecondFillZero(nLeftTime));
        UIManager.SetLabel(m_timelabel, timeInfo);
    }

    public void UpdateNpcHp(float fOld, float fCur)
    {
        // NGUI fill amounts are fractions of the bar; the white bar holds the previous value so
        // the drop shows behind the red one.
        m_RedHp.fillAmount = fCur;
        m_WhiteHp.fillAmount = fOld;
    }

    public void UpdateScenePoint(int nPoint)
    {
        // Zero or negative points hide the label and leave its old text.
        m_ScenePoint.gameObject.SetActive(nPoint > 0);

        if(nPoint > 0)
            UIManager.SetLabel(m_ScenePoint, nPoint.ToString());
    }

    /// <summary>
    /// Strips the plate to the health bar alone; each activeSelf check skips redundant SetActive
    /// calls.
    /// </summary>
    public void ShowBlood()
    {
        if (!rootObj.activeSelf)
            rootObj.SetActive(true);

        if (m_LabelName.gameObject.activeSelf)
            m_LabelName.gameObject.SetActive(false);

        if (m_labelTitle.gameObject.activeSelf)
            m_labelTitle.gameObject.SetActive(false);

        if (m_MissionBoard.gameObject.activeSelf)
            m_MissionBoard.gameObject.SetActive(false);

        if (m_OwnerName.gameObject.activeSelf)
            m_OwnerName.gameObject.SetActive(false);

        if (m_ChameName.gameObject.activeSelf)
            m_ChameName.gameObject.SetActive(false);

        if (m_RealName.gameObject.activeSelf)
            m_RealName.gameObject.SetActive(false);

        if (!m_BloodObj.activeSelf)
            m_BloodObj.SetActive(true);

        if (m_timelabel.gameObject.activeSelf)
            m_timelabel.gameObject.SetActive(false);

        m_BillBoard.ResetBillBoardPosition();
    }

    /// <summary>
    /// Restores the full plate, but the timer and scene-point labels stay hidden until SetTimeName
    /// or UpdateScenePoint shows them again.
    /// </summary>
    public void ResetHeadInfo()
    {
        if (!m_LabelName.gameObject.activeSelf)
            m_LabelName.gameObject.SetActive(true);

        if (!m_labelTitle.gameObject.activeSelf)
            m_labelTitle.gameObject.SetActive(true);

        if (!m_MissionBoard.gameObject.activeSelf)
            m_MissionBoard.gameObject.SetActive(true);

        if (!m_OwnerName.gameObject.activeSelf)
            m_OwnerName.gameObject.SetActive(true);

        if (!m_ChameName.gameObject.activeSelf)
            m_ChameName.gameObject.SetActive(true);

        if (!m_RealName.gameObject.activeSelf)
            m_RealName.gameObject.SetActive(true);

        if (!m_BloodObj.activeSelf)
            m_BloodObj.SetActive(true);

        if (m_timelabel.gameObject.activeSelf)
            m_timelabel.gameObject.SetActive(false);

        if (m_ScenePoint.gameObject.activeSelf)
            m_ScenePoint.gameObject.SetActive(false);
    }
}

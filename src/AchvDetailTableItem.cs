/*
 * Renders one achievement row. Init binds a Tab_AchievementBase row to the labels, icon and up to
 * two reward slots, then resets the row to a collapsed state with no buttons. Assigning SMDData
 * afterwards applies the player's progress, completion date and whether the draw or share button
 * shows. Selected expands or collapses the row by toggling its bottom section and resizing the
 * click collider, using heights measured in Awake. The draw button checks free backpack space
 * against the item rewards before sending an award request for the achievement id. The share
 * button only forwards to the callback handed to Init.
 */
using System;
using Shark;
using UnityEngine;
using ixlavo.hotfix;

public class AchvDetailTableItem : ComponentBase
{
    /// <summary>
    /// Row heights are static, so every instance shares them and each Awake overwrites them with
    /// values measured from its own sprites.
    /// </summary>
    private static float EXPAND_HEIGHT;
    private static float SHRINK_HEIGHT;
    /// <summary>
    /// Public so callers can read how much taller an expanded row is; it is the bottom background
    /// height minus 2.
    /// </summary>
    public static float HEIGHT_DIFF;

    public UISprite m_unselectedBg;
    public UISprite m_selectedBg;
    public UISprite m_bottomBg;

    public UISprite m_achvIcon;
    public UILabel m_achvNameLabel;
    public UILabel m_achvContentLabel;
    public UISprite m_accomplishSign;

    public UIItemCtrl m_rewardItemCtrl_1;
    public UIItemCtrl m_rewardItemCtrl_2;

    public UILabel m_achvPointLabel;

    public GameObject m_drawBtn;
    public GameObject m_shareBtn;

    public GameObject m_bottomContainer;
    public UISlider m_progressBar;
    public UILabel m_progressValueLabel;
    public UISprite m_progressBarSprite;
    public UILabel m_timeLabel;
    public GameObject m_timeContainer;

    public GameObject m_effectPoint;

    public BoxCollider m_collider;

    /// <summary>
    /// Callback stored by Init and invoked with rootObj on share clicks; stays null when Init
    /// receives none.
    /// </summary>
    private UIEventListener.VoidDelegate m_shareBtnOnClick;

    public Tab_AchievementBase m_ab;
    /// <summary>
    /// Per-player state for this row; Status 0 means not achieved, 1 and 2 drive the draw and share
    /// button choice in the SMDData setter.
    /// </summary>
    private Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData m_data;


    private bool m_selected;

    private string EFFECT_NAME_REDRAW;
    /// <summary>
    /// Zeroes the shared heights and sets the effect name; Awake recomputes the heights right
    /// after.
    /// </summary>
    private void InitVariables()
    {
        EXPAND_HEIGHT = 0;
        SHRINK_HEIGHT = 0;
        EFFECT_NAME_REDRAW = "BG_UI_lingqu_list_01";
    }

    public override void Awake()
    {
        InitVariables();
        // SetAttributes must run first because the height math below reads m_selectedBg and
        // m_bottomBg, which it assigns.
        SetAttributes();

        // Example: a selected background 80 high and a bottom background 60 high give
        // EXPAND_HEIGHT 140, HEIGHT_DIFF 58 and SHRINK_HEIGHT 80.
        EXPAND_HEIGHT = m_selectedBg.height + m_bottomBg.height;
        HEIGHT_DIFF = m_bottomBg.height - 2;
        SHRINK_HEIGHT = m_selectedBg.height;
    }

    /// <summary>
    /// Binds widgets by fixed slot in the attribute list, so slots 0 to 20 must keep this order in
    /// the prefab; slot 20 is one quality-effect object shared by both reward controls.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList alist = GetAttrList();

        m_unselectedBg = alist.m_lstGameObj[0].GetComponent<UISprite>();
        m_selectedBg = alist.m_lstGameObj[1].GetComponent<UISprite>();
        m_bottomBg = alist.m_lstGameObj[2].GetComponent<UISprite>();


        m_achvIcon = alist.m_lstGameObj[3].GetComponent<UISprite>();
        m_achvNameLabel = alist.m_lstGameObj[4].GetComponent<UILabel>();
        m_achvContentLabel = alist.m_lstGameObj[5].GetComponent<UILabel>();
        m_accomplishSign = alist.m_lstGameObj[6].GetComponent<UISprite>();

        m_rewardItemCtrl_1 = CheckAndAddComp<UIItemCtrl>(alist.m_lstGameObj[7]);
        // Each reward control's root button forwards clicks to that control's own BtnOnClick.
        m_rewardItemCtrl_1.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_rewardItemCtrl_1.BtnOnClick));
        m_rewardItemCtrl_2 = CheckAndAddComp<UIItemCtrl>(alist.m_lstGameObj[8]);
        m_rewardItemCtrl_2.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_rewardItemCtrl_2.BtnOnClick));

        m_achvPointLabel = alist.m_lstGameObj[9].GetComponent<UILabel>();

        m_drawBtn = alist.m_lstGameObj[10];
        m_shareBtn = alist.m_lstGameObj[11];

        m_bottomContainer = alist.m_lstGameObj[12];
        m_progressBar = alist.m_lstGameObj[13].GetComponent<UISlider>();
        m_progressValueLabel = alist.m_lstGameObj[14].GetComponent<UILabel>();
        m_progressBarSprite = alist.m_lstGameObj[15].GetComponent<UISprite>();
        m_timeLabel = alist.m_lstGameObj[16].GetComponent<UILabel>();
        m_timeContainer = alist.m_lstGameObj[17];

        m_effectPoint = alist.m_lstGameObj[18];

        m_collider = alist.m_lstGameObj[19].GetComponent<BoxCollider>();

        m_rewardItemCtrl_1.SetQualityEffect(alist.m_lstGameObj[20]);
        m_rewardItemCtrl_2.SetQualityEffect(alist.m_lstGameObj[20]);

        m_drawBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(DrawBtnOnClick));
        m_shareBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(ShareBtnOnClick));
    }

    public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData SMDData
    {
        get
        {
            return m_data;
        }

        // m_ab must already be set through Init, because SetProgress reads m_ab.GoalNum before the
        // null check further down.
        set
        {
            m_data = value;
            SetProgress(m_data.Progress);

            // Any status of 1 or more counts as achieved: it shows the date and the completion
            // sign and swaps to the selected background.
            if (m_data.Status >= 1)
            {
                SetAchvedDate(m_data.AchieveTime);
                ShowAccomplishSign(true);
                m_selectedBg.gameObject.SetActive(true);
                m_unselectedBg.gameObject.SetActive(false);
            }
            else
            {
                m_selectedBg.gameObject.SetActive(false);
                m_unselectedBg.gameObject.SetActive(true);
            }

            if (m_ab != null)
            {
                // When the first reward id is not a known item, status 1 and 2 both offer sharing.
                // Otherwise status 1 (achieved, not yet claimed) offers drawing and status 2
                // offers sharing. Any other status hides both buttons.
                if (Tab_CommonItem.Instance.GetDataById(m_ab.BonusIDList[0]) == null)
                {
                    if (m_data.Status == 1 || m_data.Status == 2)
                    {
                        ShowShareBtn();
                    }
                    else
                    {
                        HideAllBtns();
                    }
                }
                else
                {
                    if (m_data.Status == 1)
                    {
                        ShowDrawBtn();
                    }
                    else if (m_data.Status == 2)
                    {
                        ShowShareBtn();
                    }
                    else
                    {
                        HideAllBtns();
                    }
                }
            }
            else
            {
                HideAllBtns();
            }
        }
    }
    public int Index
    {
        set;
        get;
    }

    public void ShowDrawBtn()
    {
        m_drawBtn.SetActive(true);
        m_effectPoint.SetActive(true);
        // Creates the claim effect only while the effect point has no children, so repeated calls
        // reuse the existing instance instead of stacking copies.
        if (m_effectPoint.transform.childCount == 0)
        {
            System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
            strBuilder.Append("UIEffect/");
            strBuilder.Append(EFFECT_NAME_REDRAW);
            EffectManager.Instance.CreateEffect(strBuilder.ToString(),
                                                m_effectPoint.gameObject, 0, EFFECT_NAME_REDRAW);
        }
        m_shareBtn.SetActive(false);
    }

    /// <summary>
    /// Clamps progress to the range 0 to GoalNum before computing the slider fraction. Example:
    /// progress 7 with goal 5 becomes 5, giving value 1 and the label "5/5".
    /// </summary>
    public void SetProgress(long progress)
    {
        if (progress < 0)
        {
            progress = 0;
        }
        if (progress > m_ab.GoalNum)
        {
            progress = m_ab.GoalNum;
        }

        float value = progress * 1f / m_ab.GoalNum;
        // With GoalNum 0, progress is clamped to 0 and 0 * 1f / 0 yields NaN, which is replaced by
        // 0 here.
        if (float.IsNaN(value))
        {
            value = 0;
        }

        m_progressBar.value = value;
        m_progressValueLabel.text = progress + "/" + m_ab.GoalNum;
    }

    /// <summary>
    /// Treats time as milliseconds and multiplies it into DateTime ticks (10,000 per millisecond),
    /// counted from DateTime's year-one origin. The display format comes from the client
    /// dictionary.
    /// </summary>
    public void SetAchvedDate(long time)
    {
        DateTime date = new DateTime(time * TimeSpan.TicksPerMillisecond);

        m_timeContainer.SetActive(true);
        m_timeLabel.text = date.ToString(StrDictionary.GetClientDictionaryString("#{1669194}"));
    }

    public void ShowShareBtn()
    {
        m_drawBtn.SetActive(false);
        // Hides the claim effect together with the draw button, so a row that moved to the shared
        // state loses its highlight.
        m_effectPoint.SetActive(false);
        m_shareBtn.SetActive(true);
    }

    /// <summary>
    /// Expanding shows the bottom section and grows the collider to EXPAND_HEIGHT with its centre
    /// moved down to -34.27. Collapsing restores SHRINK_HEIGHT with the centre at -4. The x values
    /// are kept and z is set to 0.
    /// </summary>
    public bool Selected
    {
        set
        {
            m_selected = value;
            m_bottomContainer.SetActive(value);

            float height;
            float centerY;
            if (value == true)
            {
                height = EXPAND_HEIGHT;
                centerY = -34.27f;
            }
            else
            {
                height = SHRINK_HEIGHT;
                centerY = -4;
            }


            m_bottomBg.gameObject.SetActive(value);

            m_collider.center = new UnityEngine.Vector3(m_collider.center.x, centerY, 0);
            m_collider.size = new UnityEngine.Vector3(m_collider.size.x, height, 0);
        }

        get
        {
            return m_selected;
        }
    }

    public void ShowAccomplishSign(bool isShow)
    {
        m_accomplishSign.gameObject.SetActive(isShow);
    }

    public void DrawBtnOnClick()
    {
        //领取成就时，当玩家背包满的时候，会获取不到成就任务
        //这里添加判断，当玩家背包满提示玩家，并阻止消息

        //获取物品数
        int count = 0;

        int bonusIDCount = m_ab.BonusIDList.Count;
        for (int i = 0; i < bonusIDCount; ++i)
        {
            // Counts only rewards of bonus type 2 with a real id (not -1) whose id divided by
            // 10000000 is neither 13 nor 14. Example: id 130000005 gives 13 and is skipped, while
            // id 20000001 gives 2 and is counted.
            if (m_ab.BonusTypeList[i] == 2 && m_ab.BonusIDList[i] != -1)
            {
                int type = m_ab.BonusIDList[i] / 10000000;
                if (type != 14
                    && type != 13)
                {
                    ++count;
                }
            }
        }
        // Indexes slots 0 and 1 directly, so both bonus lists need at least two entries. The space
        // check runs only when one of the first two rewards has type 2 and neither of the first
        // two ids has prefix 13 or 14.
        if (m_ab.BonusTypeList[0] == 2 || m_ab.BonusTypeList[1] == 2)
        {
            int param1 = m_ab.BonusIDList[0] / 10000000;
            int param2 = m_ab.BonusIDList[1] / 10000000;
            if (param1 != 14
                    && param1 != 13
                    && param2 != 14
                    && param2 != 13)
            {

                // Stops before sending when free backpack slots are fewer than the counted
                // rewards, so the request never reaches the network.
                if (GameManager.gameManager.PlayerDataPool.BackPack.GetCanContainerSize() < count)
                {
                    MessageTipManager.ShowTips(1512);
                    return;
                }
            }
        }
        
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestAchievementAward message = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestAchievementAward();
        message.Id = m_ab.ID;

        NetworkSystem.Instance.SendMessage(message);
    }

    public void ShareBtnOnClick()
    {
        // Plays the click sound even when no share callback was supplied.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_shareBtnOnClick != null)
        {
            m_shareBtnOnClick(rootObj);
        }
    }

    public void Init(int index, Tab_AchievementBase ab, UIEventListener.VoidDelegate wholeOnClick, UIEventListener.VoidDelegate shareBtnOnClick = null)
    {
        // A null row returns at once and leaves every widget as it was from any earlier use of
        // this item.
        if (ab == null)
            return;
        m_selected = false;
        Index = index;
        m_ab = ab;


        m_achvNameLabel.text = ab.Name;
        // StrDictID is wrapped as "#{id}" because the client dictionary lookup takes keys in that
        // form.
        m_achvContentLabel.text = StrDictionary.GetClientDictionaryString("#{" + ab.StrDictID + "}");

        UIEventListener.Get(rootObj).onClick = wholeOnClick;

        // Goes through the Selected setter, not just the field, so the collider and bottom section
        // are collapsed as well.
        Selected = false;

        UIManager.SetSprite(m_achvIcon, ab.Icon);

        // A reward slot is shown only when its id resolves in Tab_CommonItem. The item is marked
        // bound when that slot's bonus type is 2. The bonus id, count and type lists each need at
        // least two entries.
        if (Tab_CommonItem.Instance.GetDataById(ab.BonusIDList[0]) != null)
        {
            Games.Item.CItem tmpItem = new Games.Item.CItem();
            tmpItem.ItemId = ab.BonusIDList[0];
            tmpItem.ItemCount = ab.BonusNumList[0];
            if (m_ab.BonusTypeList[0] == 2)
            {
                tmpItem.BindFlag = true;
            }
            else
            {
                tmpItem.BindFlag = false;
            }

            m_rewardItemCtrl_1.ChangeItem(tmpItem);
            m_rewardItemCtrl_1.m_ItemCount.text = Utils.GetBigValueString(tmpItem.ItemCount);

            m_rewardItemCtrl_1.SetShowGetWay(false);
            m_rewardItemCtrl_1.rootObj.SetActive(true);
        }
        else
        {
            m_rewardItemCtrl_1.rootObj.SetActive(false);
        }

        if (Tab_CommonItem.Instance.GetDataById(ab.BonusIDList[1]) != null)
        {
            Games.Item.CItem tmpItem = new Games.Item.CItem();
            tmpItem.ItemId = ab.BonusIDList[1];
            tmpItem.ItemCount = ab.BonusNumList[1];
            if (m_ab.BonusTypeList[1] == 2)
            {
                tmpItem.BindFlag = true;
            }
            else
            {
                tmpItem.BindFlag = false;
            }

            m_rewardItemCtrl_2.ChangeItem(tmpItem);
            m_rewardItemCtrl_2.SetShowGetWay(false);
            m_rewardItemCtrl_2.rootObj.SetActive(true);
            m_rewardItemCtrl_2.m_ItemCount.text = Utils.GetBigValueString(tmpItem.ItemCount);
        }
        else
        {
            m_rewardItemCtrl_2.rootObj.SetActive(false);
        }

        m_achvPointLabel.text = ab.AchievementPoint + "";

        m_shareBtnOnClick = shareBtnOnClick;

        // Leaves the row as not yet achieved: no buttons, sign, date or bottom background, until
        // SMDData is assigned.
        HideAllBtns();

        ShowAccomplishSign(false);
        m_timeContainer.SetActive(false);
        m_bottomBg.gameObject.SetActive(false);

    }

    /// <summary>
    /// Leaves m_effectPoint untouched; only ShowShareBtn hides the effect.
    /// </summary>
    private void HideAllBtns()
    {
        m_shareBtn.gameObject.SetActive(false);
        m_drawBtn.gameObject.SetActive(false);
    }
}

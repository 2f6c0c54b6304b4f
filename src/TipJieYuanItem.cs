/*
 * A tooltip for one entry of Tab_JieYuanBase. Init shows the entry's icon, name, description,
 * quality background and decompose info, and may show the action button. It then sizes the
 * background to the description and places the tip to the right or left of pos with a scale-in
 * tween. Init reads the source item control and the item unit from PlayerDataPool. The decompose
 * button sends a CG_DecomposeJieYuan_Ask with the unit's Guid. On every Update, a newly begun
 * touch that hits neither the background nor the source item's object closes the tip as UI 411 and
 * deselects the source item.
 */
using Games.GlobeDefine;
using Games.Item;
using Games.LogicObj;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using Shark;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class TipJieYuanItem : ComponentBase
{
    private GameObject m_ButtonObj = null;
    private JieYuanItemCtrl m_JieYuanCtrl = null;
    private JieYuanFenJieTip m_FenJieTip = null;
    private UIWidget m_AnchorWidget = null;
    private UISprite m_BgIcon = null;
    private UISprite m_QualityBg = null;
    private UILabel m_ItemName = null;
    private UILabel m_DescLabel = null;

    private Tab_JieYuanBase m_Data = null;
    private SMDJieYuanItemUnit m_JieYuanItem = null;
    private JieYuanItemCtrl m_ItemCtrl = null;

    private bool m_IsShowButton;
    private Vector3 m_ButtonBasePos;

    /// <summary>
    /// Root object of the source item control. Touches on it do not close the tip.
    /// </summary>
    private GameObject m_ButtonGo = null;

    void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> goList = attrList.m_lstGameObj;
        List<UILabel> labelList = attrList.m_lstLabel;
        List<UISprite> spriteList = attrList.m_lstSprite;
        List<UIButton> btnList = attrList.m_lstUIButton;

        m_ButtonObj = goList[0];
        m_ButtonBasePos = m_ButtonObj.transform.localPosition;

        m_JieYuanCtrl = CheckAndAddComp<JieYuanItemCtrl>(goList[1]);
        m_FenJieTip = CheckAndAddComp<JieYuanFenJieTip>(goList[2]);
        m_AnchorWidget = goList[3].GetComponent<UIWidget>();

        m_BgIcon = spriteList[0];
        m_QualityBg = spriteList[1];

        m_ItemName = labelList[0];
        m_DescLabel = labelList[1];

        btnList[0].onClick.Add(new EventDelegate(FenJieBtnOnClick));
    }

    /// <summary>
    /// The pivot is set to the side the tip opens toward, and every child is shifted half the
    /// widget width that way. The tween then scales the widget from zero to full size over 0.25 s,
    /// ignoring time scale and following the custom curve below.
    /// </summary>
    void ScaleEffect(bool bIsRight)
    {
        if (null != m_AnchorWidget)
        {
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0, 0);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0, 0);
                }
            }

            TweenScale TweenScale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (null == TweenScale)
            {
                TweenScale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            TweenScale.from = Vector3.zero;
            TweenScale.to = new Vector3(1f, 1f, 1f);
            TweenScale.style = UITweener.Style.Once;
            TweenScale.duration = 0.25f;
            TweenScale.delay = 0f;
            TweenScale.ignoreTimeScale = true;

            TweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0.001708984f, 2.513753f, 2.513753f),
                                                           new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                                                           new Keyframe(1f, 1f, 0.09053117f, 0.09053117f));
        }
    }

    public override void Awake()
    {
        InitInspector();
    }

    public override void Update()
    {
        CheckToClose();
    }

    public void Init(int nItemd, Vector3 pos, bool bIsRight, bool bIsShowBtn)
    {
        ScaleEffect(bIsRight);
        m_IsShowButton = bIsShowBtn;
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.JieYuanItemCtrl;
        m_JieYuanItem = GameManager.gameManager.PlayerDataPool.TipJieYuanItem;

        if (null != m_ItemCtrl)
        {
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }
        // For an unknown id, Init returns after the tween and source fields are set, but before
        // any text, button or position is updated.
        m_Data = Tab_JieYuanBase.Instance.GetDataById(nItemd);
        if (m_Data == null) return;
        m_JieYuanCtrl.ChangeItem(m_Data.ID, true, true);
        m_ItemName.text = m_Data.Name;
        m_DescLabel.text = m_Data.Describe;
        if (null != m_QualityBg)
        {
            m_QualityBg.spriteName = PopTip.GetQualityBg(m_Data.Quality);
        }
        m_FenJieTip.InitFenJie(m_Data);
        // The button is considered only for the player's own tips outside the auction view and
        // when bIsShowBtn is set. ShowBtn can still turn the flag off.
        if (!GameManager.gameManager.OtherPlayerData.IsOtherTips &&
           !GameManager.gameManager.PlayerDataPool.IsAuctionTip)
        {
            if (bIsShowBtn)
            {
                ShowBtn();
            }
        }

        UpdateSize(pos, bIsRight);
    }

    private void UpdateSize(Vector3 pos, bool bIsRight)
    {
        // The base height is 405 with the button and 323 without. Each description line after the
        // first adds 23, counted as label height divided by 23. For example, a 69-high description
        // is 3 lines, adds 46 and gives 451 with the button.
        int Height = 0;
        if (m_IsShowButton)
        {
            Height = 405;
        }
        else
        {
            Height = 323;
        }

        int Num = m_DescLabel.height / 23;
        int Offset = 0;
        if (Num > 1)
        {
			Offset = (Num - 1) * 23;
        }

        if (m_IsShowButton)
        {
			// This subtracts from the prefab position captured at setup, so repeated calls do not
			// accumulate.
			m_ButtonObj.transform.localPosition = m_ButtonBasePos - new Vector3(0, Offset, 0);
        }
        Height += Offset;
        m_BgIcon.GetComponent<UISprite>().height = Height;

		float nWidth = m_BgIcon.GetComponent<UISprite>().width;
		float nHeight = Height;
        if (bIsRight)
		{
			// Half the width is added or subtracted so the tip sits beside pos on the chosen side.
			pos.x += nWidth/2;
		}
		else
		{
			pos.x -= nWidth/2;
		}
        UIRoot root = UIRoot.list[0];
        if (null == root)
        {
            Debug.LogError("UIRoot is null !");
        }

		float nOffsetY1 = root.manualHeight / 2;
		// The same low-edge clamp as the string popup uses: y is raised to at least the background
		// height minus half the UIRoot manual height.
		if (pos.y + nOffsetY1 < nHeight)
		{
			pos.y = nHeight - nOffsetY1;
		}
		rootObj.transform.localPosition = pos;
    }

    private void ShowBtn()
    {
        // Without both the source control and the item unit there is nothing to act on. The flag
        // is cleared, which also makes UpdateSize use the shorter height, because ShowBtn runs
        // before it.
        if (m_ItemCtrl == null || m_JieYuanItem == null)
        {
            this.m_IsShowButton = false;
            return ;
        }
        this.m_ButtonObj.SetActive(m_IsShowButton);
    }

    public void FenJieBtnOnClick()
    {
        // Nothing is sent without an item unit. The request carries a one-element list holding its
        // Guid.
        if (m_JieYuanItem != null) {
            List<long> userList = new List<long>();
            userList.Add(m_JieYuanItem.Guid);
            CG_DecomposeJieYuan_Ask gcLogin = new CG_DecomposeJieYuan_Ask();
            gcLogin.List.AddRange(userList);
            NetworkSystem.Instance.SendMessage(gcLogin);
        }
    }

    public void CheckToClose()
    {
        // The tip reacts only to touches; with none, it stays open.
        if (Input.touchCount <= 0)
            return;

        bool bIsClose = true;
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch oneTouch = Input.GetTouch(i);
            // Any moved, ended or stationary touch keeps the tip open, so only touches in the
            // Began or Canceled phase can close it.
            if (oneTouch.phase == TouchPhase.Moved || oneTouch.phase == TouchPhase.Ended || oneTouch.phase == TouchPhase.Stationary)
            {
                bIsClose = false;
                break;
            }
            Ray inputPos = UICamera.mainCamera.ScreenPointToRay(oneTouch.position);
            // A touch keeps the tip open if its ray hits the background or the source item's root.
            // The tip closes only when no touch did.
            RaycastHit[] hits = Physics.RaycastAll(inputPos);
            foreach (RaycastHit hit in hits)
            {
                if (hit.collider.gameObject == m_BgIcon.gameObject)
                {
                    bIsClose = false;
                    break;
                }
                if (null != m_ButtonGo && hit.collider.gameObject == m_ButtonGo)
                {
                    bIsClose = false;
                    break;
                }
            }
            if (!bIsClose)
                break;
        }
        if (bIsClose)
        {
            ClosePopItemUI();
        }
    }

    public void ClosePopItemUI()
    {
        // The source item is deselected before the reference is dropped and UI 411 is closed.
        if (null != m_ItemCtrl)
        {
            m_ItemCtrl.SetSelect(false);
        }
        m_ItemCtrl = null;
        UIManager.CloseUI(411);
    }
}

/*
 * Shows a confirm dialog for adding or removing one friend. Awake binds the AttributeList objects
 * and buttons, then subscribes to UI_Open and UI_Close, whose handlers add or remove the
 * UI_HaocaiAddOrDel subscription. SetBaseInfo receives a player's name, MenPai, level, guid and
 * add/remove flag, fills the labels and icons, and stores the guid and flag for the OK button. The
 * OK and close buttons start coroutines that wait 0.1 seconds before acting. OK then adds or
 * removes the friend, fires refresh events and closes EUI.AddOrDelFriendUI.
 */
using ixlavo.hotfix;
using Shark;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AddOrDelPanelLogic : ComponentBase
{
	private GameObject m_AddLabel;
	private GameObject m_DelLabrl;
	private GameObject m_WarmLabel;
	private UISprite m_HeadIcon;
	private UISprite m_ProfessionIcon;
	private UILabel m_NameLabel;
	private UILabel m_LevelLabel;
	private GameObject m_DianFengLvl;
	
	private bool m_Flag;
	private long m_FriendGuid;
	
	private string[] m_professionIcons;
	
	private void InitInspector()
	{
		// SetBaseInfo indexes this array with MenPai / 10 - 1, so the order of the four names
		// follows that mapping.
		m_professionIcons = new string[]{"Roleicon_01_2","Roleicon_02_2","Roleicon_03_2","Roleicon_04_2"};
		AttributeList vAttribute = rootObj.GetComponent<AttributeList>();
		List<GameObject> vObjs = vAttribute.m_lstGameObj;
        List<UIButton> vButtons = vAttribute.m_lstUIButton;
        m_AddLabel = vObjs[0];
        m_DelLabrl = vObjs[1];
        m_WarmLabel = vObjs[2];
        m_HeadIcon = vObjs[3].GetComponent<UISprite>();
        m_ProfessionIcon = vObjs[4].GetComponent<UISprite>();
        m_NameLabel = vObjs[5].GetComponent<UILabel>();
        m_LevelLabel = vObjs[6].GetComponent<UILabel>();
        m_DianFengLvl = vObjs[7];

        UIButton vCloseBtn = vButtons[0];
        EventDelegate vEvent = new EventDelegate(CloseUIBtnOnClick);
        // Clearing before Add keeps the handler from being attached twice if this setup runs
        // again; close and cancel share CloseUIBtnOnClick.
        vCloseBtn.onClick.Clear();
        vCloseBtn.onClick.Add(vEvent);

        UIButton vCancelBtn = vButtons[1];
        vEvent = new EventDelegate(CloseUIBtnOnClick);
        vCancelBtn.onClick.Clear();
        vCancelBtn.onClick.Add(vEvent);

        UIButton vOKBtn = vButtons[2];
        vEvent = new EventDelegate(OkBtnOnClick);
        vOKBtn.onClick.Clear();
        vOKBtn.onClick.Add(vEvent);
	}
	
	public override void Awake()
	{
		InitInspector();
		// Registers SetBaseInfo right away for the first opening; after that, the name passed with
		// UI_Open and UI_Close is checked by OnEnable and OnDisable before they register or remove
		// it.
		OnEnable(rootObj.name);
		
		CEventManager.Instance.RegisterEvent<string>(EEventType.UI_Open, OnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.UI_Close, OnDisable);
	}
	
	private void OnEnable(string str)
	{
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<string, int, int, long, bool>(EEventType.UI_HaocaiAddOrDel, SetBaseInfo);
	}
	
	private void OnDisable(string str)
	{
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<string, int, int, long, bool>(EEventType.UI_HaocaiAddOrDel, SetBaseInfo);
	}

    public override void Dispose()
    {
        OnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_Open, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_Close, OnDisable);

        // Passes every button in the list, including the three bound in InitInspector, to
        // Utils.RemoveButtonOnClickEnvent.
        List<UIButton> vButtons = rootObj.GetComponent<AttributeList>().m_lstUIButton;
        for (int i = 0; i < vButtons.Count; i++)
            Utils.RemoveButtonOnClickEnvent(vButtons[i]);

        m_AddLabel = null;
        m_DelLabrl = null;
        m_WarmLabel = null;
        m_HeadIcon = null;
        m_ProfessionIcon = null;
        m_NameLabel = null;
        m_LevelLabel = null;
        m_DianFengLvl = null;
    }
	
	public void SetBaseInfo(string vName, int vMenPai, int vLevel, long vGuid, bool vIsAdd)
	{
		// Labels are swapped only when all three are exactly in the opposite mode; any other mix
		// of active states is left unchanged.
		if(vIsAdd)
		{
			if(!m_AddLabel.activeSelf && m_DelLabrl.activeSelf && m_WarmLabel.activeSelf)
			{
				m_AddLabel.SetActive(true);
				m_DelLabrl.SetActive(false);
				m_WarmLabel.SetActive(false);
			}
		}
		else
		{
			if(m_AddLabel.activeSelf && !m_DelLabrl.activeSelf && !m_WarmLabel.activeSelf)
			{
				m_AddLabel.SetActive(false);
				m_DelLabrl.SetActive(true);
				m_WarmLabel.SetActive(true);
			}
		}
		// The head icon is found through the occupation, role base and char model tables; a
		// missing row or an id of -1 leaves the previous sprite in place.
		Tab_OccupationBase tTab_OccupationBase = DataInstance<Tab_OccupationBase>.Instance.GetDataById(vMenPai);
		if(tTab_OccupationBase != null)
		{
            if(tTab_OccupationBase.RoleBaseId != -1)
            {
    			Tab_RoleBaseAttr tab_RoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(tTab_OccupationBase.RoleBaseId);
    			if(tab_RoleBaseAttr != null && tab_RoleBaseAttr.CharModelID != -1)
    			{
    				Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(tab_RoleBaseAttr.CharModelID);
    				m_HeadIcon.spriteName = charModel.HeadPic;
    			}
            }
		}
		// For example, vMenPai 20 gives index 1 and sprite Roleicon_02_2, and the values 10
		// through 40 map onto the four entries.
		int i = vMenPai / 10 - 1;
        m_ProfessionIcon.spriteName = m_professionIcons[i];
		m_NameLabel.text = vName;

        // A level above 370 shows only the amount past 370, together with the m_DianFengLvl
        // object: level 375 displays 5 with the object shown, while 370 displays 370 with it
        // hidden.
        int tPoint = 370;
        if (vLevel > tPoint)
        {
            m_DianFengLvl.SetActive(true);
            m_LevelLabel.text = (vLevel - tPoint)+"";
        }
        else
        {
            m_DianFengLvl.SetActive(false);
            m_LevelLabel.text = vLevel.ToString();
        }

        // The guid and mode are kept for OkBtn, which reads them after its delay.
        m_FriendGuid = vGuid;

        m_Flag = vIsAdd;
	}
	
	public void CloseUIBtnOnClick()
	{
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		// The UI closes only after the coroutine's 0.1 second wait.
		AddAndProcessCoroutine(CloseUI());
	}
	
	private IEnumerator CloseUI()
	{
		yield return new WaitForSeconds(0.1f);
		UIManager.CloseUI(EUI.AddOrDelFriendUI);
	}
	
	public void OkBtnOnClick()
	{
		AddAndProcessCoroutine(OkBtn());
	}
	
	private IEnumerator OkBtn()
	{
		yield return new WaitForSeconds(0.1f);
        // A zero guid means no player was supplied through SetBaseInfo; the error is logged and
        // the dialog stays open.
        if (m_FriendGuid != 0)
        {
			GameManager.gameManager.FriendManager.SetAllSelectFalse();
            if(m_Flag)
            {
                // Adding someone who is already a friend only shows a tip; otherwise the guid is
                // added to both the friend list and the recent list.
                if(GameManager.gameManager.FriendManager.IsFriend(m_FriendGuid))
                {
                    MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662250));
                }
                else
                {
                    GameManager.gameManager.FriendManager.AddFriend(m_FriendGuid);
                    GameManager.gameManager.FriendManager.AddRecent(m_FriendGuid);
                        CEventManager.Instance.FireEvent(EEventType.Friend_UpdateFriendList);
                        CEventManager.Instance.FireEvent(EEventType.Friend_UpdateFriendCount);
                }
            }
            else
            {
                // Removal also fires Friend_UpdateChatPanel, besides the list and count refresh.
                GameManager.gameManager.FriendManager.DelFriend(2, m_FriendGuid);
                CEventManager.Instance.FireEvent(EEventType.Friend_UpdateFriendList);
                CEventManager.Instance.FireEvent(EEventType.Friend_UpdateFriendCount);
                CEventManager.Instance.FireEvent(EEventType.Friend_UpdateChatPanel);
            }
			// Closing goes through CloseUIBtnOnClick, so the sound plays and a second 0.1 second
			// wait follows this one.
			CloseUIBtnOnClick();
        }
        else
        {
            Debug.LogError("AddOrDelPanelLogic.CloseUIBtnOnClick Guid is Null");
        }
	}

}

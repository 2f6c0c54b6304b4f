/*
 * Lets the player pick one of three options from Tab_MarryWuNvBase and send the choice to the
 * server. Each option's label is filled from its table row, and only the chosen option's highlight
 * sprite is shown. OK sends CG_CreateMarryWuNv_Ask with the one-based nTagId and then closes;
 * cancel and close only close.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class WuNvUI : ComponentBase
{
	/// <summary>
	/// One-based id of the picked option, used as m_Sprite index nTagId-1; it starts on the first
	/// option.
	/// </summary>
	int nTagId = 1;
	
	public GameObject m_TagList;
	
	public GameObject[] m_Sprite;
	
	public UILabel m_Label;
	
	public GameObject m_CancelBtn;
	
	public GameObject m_OkBtn;
	
	public GameObject m_CloseBtn;
	
    public override void Awake()
    {
		m_Sprite = new GameObject[3];
		
        List<GameObject> list = GetAttrList().m_lstGameObj;

		m_TagList = list[0];
		m_Sprite[0] = list[1];
		m_Sprite[1] = list[2];
		m_Sprite[2] = list[3];
        m_Label = list[4].GetComponent<UILabel>();
        m_CancelBtn = list[5];
        m_OkBtn = list[6];
        m_CloseBtn = list[7];

        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        UIEventListener.Get(m_OkBtn).onClick = OnClickBtn;
		UIEventListener.Get(m_CancelBtn).onClick = OnClickClose;
		for(int i=0;i<3;i++)
			UIEventListener.Get(m_Sprite[i].transform.parent.gameObject).onClick = OnClickTag;
			
		Start();
    }
	
	public void Start()
	{
		InitPanel();
		
		UpdateTag();
		
		m_Label.text = StrDictionary.GetClientDictionaryString("#{34595}");
	}

	//主界面代码
	void InitPanel()
	{
		foreach(KeyValuePair<int, Tab_MarryWuNvBase> pair in DataInstance<Tab_MarryWuNvBase>.Instance.GetData())
		{
			Tab_MarryWuNvBase m_cConfig = pair.Value;
			if(m_cConfig == null)continue;
			
			string vString= StrDictionary.GetClientDictionaryString("#{34569}",m_cConfig.MoneyNum,m_cConfig.Num,m_cConfig.value);	
			

			// Row ID selects child ID-1 of m_TagList, so ids 1 to 3 fill the first three children.
			m_TagList.transform.GetChild(m_cConfig.ID-1).Find("Label").GetComponent<UILabel>().text =vString;
		}
	}
	
	public void OnClickTag(GameObject go)
	{
		int nId = int.Parse(go.name);
		
		// Hides the old highlight before the new id is stored and shown.
		m_Sprite[nTagId-1].gameObject.SetActive(false);
	    nTagId = nId;
		
		UpdateTag();
	}
	
	public void UpdateTag()
	{
		m_Sprite[nTagId-1].gameObject.SetActive(true);
	}

	//关闭
	public void OnClickClose(GameObject m_Go)
	{
		UIManager.CloseUI(UIInfo.WuNvUI);
	}
	
	public void OnClickBtn(GameObject m_Go)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_CreateMarryWuNv_Ask Msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_CreateMarryWuNv_Ask();
		Msg.Id = nTagId;
		NetworkSystem.Instance.SendMessage(Msg);
		
		OnClickClose(null);
	}
}

/*
 * Renders one row of the mail list and reports selection clicks. Awake binds nine objects from the
 * root's AttributeList by position; the last one is the button wired to OnClickSelectBtn.
 * SetMailList stores the mail and its index and fills the shortened title and the send time. It
 * then calls SetMailFontColor, which sets the read and unread visuals from MailState. Clicking
 * toggles the row's select mark and sends the mail's guid through the event manager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using Games;

public class MailListMember : ComponentBase 
{
	//	UI控件
	public	UILabel		m_Title;				//标题
	public	UILabel		m_DateTime;				//日期时间
	public	UISprite	m_State;				//状态图
	public	GameObject	m_SpriteChoose;			//左侧点击图
	public	GameObject	m_SpriteRead;			//右侧已读图
	public	GameObject	m_SpriteNotRead;		//右侧未读图
	public	GameObject	m_RedAlert;				//右侧红色警告图
	public	GameObject	m_Select;				//选择图
	
	public	int			m_MailIndex;			//邮件索引
	public	GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData		m_MailData;				//邮件数据
	
	//	初始化
	public override void Awake ()
	{
		List<GameObject> Objects		= rootObj.GetComponent<AttributeList>().m_lstGameObj;
		m_Title					= Objects[0].GetComponent<UILabel>();
		m_DateTime				= Objects[1].GetComponent<UILabel>();
		m_State					= Objects[2].GetComponent<UISprite>();
		m_SpriteChoose			= Objects[3];
		m_SpriteRead			= Objects[4];
		m_SpriteNotRead			= Objects[5];
		m_RedAlert				= Objects[6];
		m_Select				= Objects[7];
		
		// Objects[8] is used only to attach the click handler, and the list must hold at least
		// nine entries or the indexing above throws.
		Objects[8].GetComponent<UIButton>().onClick.Add( new EventDelegate(OnClickSelectBtn) );
	}

	//	销毁
	public override void Dispose()
	{
		m_Title			=	null;
		m_DateTime		=	null;
		m_State			=	null;
		m_SpriteChoose	=	null;
		m_SpriteRead	=	null;
		m_SpriteNotRead	=	null;
		m_RedAlert		=	null;
		m_Select		=	null;
	}
	
	//	获取邮件索引
	public	int	GetMailIndex()
	{
		return	m_MailIndex;
	}
	
	//	获取邮件数据
	public	GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData	GetMailData()
	{
		return	m_MailData;
	}
	
	//	设置邮件列表
	public	void SetMailList( GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData Mail , int MailIndex )
	{
		m_MailIndex = MailIndex;
		m_MailData = Mail;
		
		//	截取标题
		m_Title.text = m_MailData.Title;
		// Titles longer than six characters keep the first six and gain six dots, so a
		// ten-character title becomes six characters plus "......".
		if( m_Title.text.Length > 6 )
		{
			m_Title.text = m_Title.text.Substring( 0 , 6 ) + "......";
		}
		
		// SendTime is passed to the DateTime constructor as a tick count, and the result is
		// formatted with a 24-hour clock.
		System.DateTime sendTime = new DateTime(m_MailData.SendTime);
		m_DateTime.text = sendTime.ToString("yyyy-MM-dd HH:mm:ss");
		
		SetMailFontColor();
	}
	
	//	设置邮件字体颜色
	public void	SetMailFontColor()
	{
		//	设置标题字体颜色
		m_Title.color = ixlavo.hotfix.Utils.GetColorByString("43596B");
		m_DateTime.color = ixlavo.hotfix.Utils.GetColorByString("43596B");
		
		//	设置是否已读未读状态
		switch( m_MailData.MailState )
		{
		// States 1 and 2 show the red alert and the unread sprite, while 3 and 4 show the read
		// sprite; each state uses its own sprite name and position. Any other value leaves the
		// previous row visuals in place.
		case 1:
			m_RedAlert.SetActive( true );
			m_SpriteRead.SetActive( false );
			m_SpriteNotRead.SetActive( true );
			m_State.spriteName = "1";
			m_State.transform.localPosition = new Vector3( -70 , 2 , 0 );
			break;
		case 4:
			m_RedAlert.SetActive( false );
			m_SpriteRead.SetActive( true );
			m_SpriteNotRead.SetActive( false );
			m_State.spriteName = "2";
			m_State.transform.localPosition = new Vector3( -70 , 2 , 0 );
			break;
		case 2:
			m_RedAlert.SetActive( true );
			m_SpriteRead.SetActive( false );
			m_SpriteNotRead.SetActive( true );
			m_State.spriteName = "3";
			m_State.transform.localPosition = new Vector3( -68 , 2 , 0 );
			break;
		case 3:
			m_RedAlert.SetActive( false );
			m_SpriteRead.SetActive( true );
			m_SpriteNotRead.SetActive( false );
			m_State.spriteName = "4";
			m_State.transform.localPosition = new Vector3( -70 , -2 , 0 );
			break;
		}
	}
	
	//	设置是否选中
	public	void SetMailSelect( bool Select )
	{
		m_Select.SetActive( Select );
	}
	
	//	鼠标点击Select
	public	void OnClickSelectBtn()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect( (int)Sound.ChooseNormal);
		// The select mark is toggled locally, while the event carries MailGuid rather than the row
		// index.
		m_Select.SetActive( !m_Select.activeSelf );
		
		CEventManager.Instance.FireEvent(EEventType.EVENT_SEL_MAIL, m_MailData.MailGuid);
	}
}

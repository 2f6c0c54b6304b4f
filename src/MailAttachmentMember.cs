/*
 * Shows one mail attachment as an item slot and reports clicks on it. Awake binds the claimed
 * marker and the item control from named children, then, if an AttributeList exists, hands its
 * first two objects to the item control. SetMailAttachment stores the mail and attachment indices,
 * then picks the displayed item from the attachment type. Type 30 shows a fixed item with the Exp
 * amount, type 31 shows the attached item itself, and any other type is treated as a money type.
 * The click handler sends both stored indices out through the event manager.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games;

public class MailAttachmentMember : ComponentBase 
{
	//	UI控件	
	public	UISprite				m_AttachmentIcon;		//附件图片
	private int						m_MailIndex;			//邮件ID
	private	int						m_AttachmentIndex;		//附件索引
	private	GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailAttachment			m_MailAttachment;		//附件
	public UIItemCtrl				m_itemCtrl;
	public GameObject				m_YiLingQuSprite;		//已领取的图片控件
	
	public override void Awake ()
	{
		// Both child lookups run before the AttributeList check, so they are bound even when the
		// early return below is taken.
		m_YiLingQuSprite = rootTransform.Find("Sprite").gameObject;
		m_itemCtrl = CheckAndAddComp<UIItemCtrl>(rootTransform.Find("Item").gameObject);

		AttributeList attrList = GetAttrList ();
		if( attrList == null ) 
			return;
		
		List<GameObject> ctrlItems = attrList.m_lstGameObj;
		
		m_itemCtrl.SetQualityEffect(ctrlItems[0]);
		m_itemCtrl.SetItemTitle(ctrlItems[1]);
	}
	
	//	获取邮件索引
	public int	GetMailIndex()
	{
		return	m_MailIndex;
	}
	
	//	获取附件Index
	public int	GetAttachmentIndex()
	{
		return	m_AttachmentIndex;
	}
	
	//	获取Attachment
	public GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailAttachment	GetMailAttachment()
	{
		return	m_MailAttachment;
	}
	
	//	设置附件
	public	void SetMailAttachment( GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailAttachment Attachment , int MailIndex , int AttachmentIndex )
	{
		// The indices are stored before the null check, so an empty slot still reports its
		// position through the getters and the click event.
		m_MailIndex = MailIndex;
		m_AttachmentIndex = AttachmentIndex;
		m_MailAttachment = Attachment;
		
		if( null == m_MailAttachment )
		{
			m_itemCtrl.m_ItemIcon.gameObject.SetActive( false );
			return;
		}
		
		// If a table lookup in any branch below returns null, the item control is not touched and
		// keeps what it showed before.
		if( 30 == m_MailAttachment.MailAttachmentType )
		{
			Tab_CommonItem ComItemTable = DataInstance<Tab_CommonItem>.Instance.GetDataById(150000003);
			if( ComItemTable != null )
			{
				Games.Item.CItem ComItem = new Games.Item.CItem();
				ComItem.ItemId = ComItemTable.Id;
				
				m_itemCtrl.ChangeItem( ComItem );
				m_itemCtrl.SetShowGetWay( false );
				
				m_itemCtrl.m_ItemCount.text = ixlavo.hotfix.Utils.GetExpStringNoDot(Attachment.Exp);
			}
		}
		else if( 31 == m_MailAttachment.MailAttachmentType )
		{
			Tab_CommonItem ComItemTable = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_MailAttachment.ComItem.ItemId);
			if( ComItemTable != null )
			{
				Games.Item.CItem ComItem = new Games.Item.CItem();
				ComItem.ItemId = ComItemTable.Id;
				ComItem.ItemCount = Attachment.ComItem.ItemCount;
				ComItem.BindFlag = Attachment.ComItem.ItemBind;

				// The star count comes from Tab_EquipAttr keyed by the same item id; an item with
				// no row there leaves StartCount unset.
				Shark.Tab_EquipAttr vTE = DataInstance<Tab_EquipAttr>.Instance.GetDataById( m_MailAttachment.ComItem.ItemId );
				if( vTE != null )
				{
					ComItem.StartCount = vTE.StarCount;
				}

				m_itemCtrl.ChangeItem( ComItem );
				m_itemCtrl.SetShowGetWay( false );
			}		
		}
		else
		{
			// The attachment type is cast straight to MONEYTYPE and mapped to the item used to
			// display that currency; the count label shows Money rather than Exp.
			Tab_CommonItem ComItemTable = DataInstance<Tab_CommonItem>.Instance.GetDataById(ixlavo.hotfix.Utils.GetMoneyShowItemId((Shark.MONEYTYPE)(m_MailAttachment.MailAttachmentType)));
			if( ComItemTable != null )
			{
				Games.Item.CItem ComItem = new Games.Item.CItem();
				ComItem.ItemId = ComItemTable.Id;
				
				m_itemCtrl.ChangeItem( ComItem );
				m_itemCtrl.SetShowGetWay( false );
				
				m_itemCtrl.m_ItemCount.text = ixlavo.hotfix.Utils.GetExpStringNoDot(Attachment.Money);
			}
		}
	}
	
	//	设置是否已领取
	public void SetYiLingQu( bool bState )
	{
		m_YiLingQuSprite.SetActive( bState );
	}
	
	//	收到附件点击事件
	public void MailAttachmentMemberOnClick()
	{
		// Only the two indices travel with the event, not the attachment object.
		CEventManager.Instance.FireEvent(EEventType.EVENT_SEL_MAIL_ATTACHMENT, m_MailIndex, m_AttachmentIndex);
	}
}

/*
 * Holds one mail entry built from an SMDMailData message and exposes each field through plain
 * get/set properties. The constructor fills the unit through MailInit, which can also be called
 * later to overwrite the unit with newer data.
 */
using Games.GlobeDefine;
using System.Collections.Generic;

namespace Shark
{
	public class MailUnit
	{
		private long m_ReceiverGuid;

		private long m_SendTime;

		private string m_Desc;

		private string m_Title;

		private string m_Content;

		private int m_YuanBao;

		private int m_Money;

		private int m_BindMoney;

		private long m_NpcId;

		private int m_AttachmentNum;

		/// <summary>
		/// Attachment records as received. AttachmentNum is stored separately and is not derived
		/// from this list's count.
		/// </summary>
		private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailAttachment> m_Attachments;

		private int m_MailState;

		private int m_MailType;

		private long m_MailGuid;

		public long ReceiverGuid
		{
			get
			{
				return this.m_ReceiverGuid;
			}
			set
			{
				this.m_ReceiverGuid = value;
			}
		}

		public long SendTime
		{
			get
			{
				return this.m_SendTime;
			}
			set
			{
				this.m_SendTime = value;
			}
		}

		public string Desc
		{
			get
			{
				return this.m_Desc;
			}
			set
			{
				this.m_Desc = value;
			}
		}

		public string Title
		{
			get
			{
				return this.m_Title;
			}
			set
			{
				this.m_Title = value;
			}
		}

		public string Content
		{
			get
			{
				return this.m_Content;
			}
			set
			{
				this.m_Content = value;
			}
		}

		public int YuanBao
		{
			get
			{
				return this.m_YuanBao;
			}
			set
			{
				this.m_YuanBao = value;
			}
		}

		public int Money
		{
			get
			{
				return this.m_Money;
			}
			set
			{
				this.m_Money = value;
			}
		}

		public int BindMoney
		{
			get
			{
				return this.m_BindMoney;
			}
			set
			{
				this.m_BindMoney = value;
			}
		}

		public long NpcId
		{
			get
			{
				return this.m_NpcId;
			}
			set
			{
				this.m_NpcId = value;
			}
		}

		public int AttachmentNum
		{
			get
			{
				return this.m_AttachmentNum;
			}
			set
			{
				this.m_AttachmentNum = value;
			}
		}

		public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailAttachment> Attachments
		{
			get
			{
				return this.m_Attachments;
			}
			set
			{
				this.m_Attachments = value;
			}
		}

		public int MailState
		{
			get
			{
				return this.m_MailState;
			}
			set
			{
				this.m_MailState = value;
			}
		}

		public int MailType
		{
			get
			{
				return this.m_MailType;
			}
			set
			{
				this.m_MailType = value;
			}
		}

		public long MailGuid
		{
			get
			{
				return this.m_MailGuid;
			}
			set
			{
				this.m_MailGuid = value;
			}
		}

		public MailUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData MailData)
		{
			this.MailInit(MailData);
		}

		/// <summary>
		/// Copies ten fields from the message. YuanBao, Money, BindMoney and NpcId are left alone,
		/// so they stay 0 on a new unit and keep their earlier values when a unit is filled again.
		/// </summary>
		public void MailInit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDMailData MailData)
		{
			this.m_ReceiverGuid = MailData.ReceiverGuid;
			this.m_SendTime = MailData.SendTime;
			this.m_Desc = MailData.Desc;
			this.m_Title = MailData.Title;
			this.m_Content = MailData.Content;
			this.m_AttachmentNum = (int)MailData.AttachmentNum;
			// The message's attachment list is stored by reference, so a change made to it through
			// either object shows in both.
			this.m_Attachments = MailData.Attachments;
			this.m_MailState = MailData.MailState;
			this.m_MailType = MailData.MailType;
			this.m_MailGuid = MailData.MailGuid;
		}

		public void SetMailShow()
		{
		}
	}
}

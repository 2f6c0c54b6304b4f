/*
 * Holds received mail both as a flat list and as lists grouped under long keys. Both collections
 * are created with the container, and the properties return the same instances, so callers fill
 * them directly.
 */
using Games.GlobeDefine;

namespace Shark
{
	public class MailContainer
	{
		private MailUnit m_Mail;

		private System.Collections.Generic.List<MailUnit> m_Mails = new System.Collections.Generic.List<MailUnit>();

		private System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<MailUnit>> m_MailDict = new System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<MailUnit>>();

		public System.Collections.Generic.List<MailUnit> Mails
		{
			get
			{
				return this.m_Mails;
			}
		}

		public System.Collections.Generic.Dictionary<long, System.Collections.Generic.List<MailUnit>> MailDict
		{
			get
			{
				return this.m_MailDict;
			}
		}
	}
}

/*
 * Shows a title icon on equipment, picked by quality, StartCount and whether RMBAttribute is above
 * zero. Awake takes the first sprite of the attribute list, and until it is set SetItemTitle does
 * nothing. The icon is hidden first, so null and non-equipment items end hidden.
 */
using System.Collections.Generic;
using Games.Item;

public class ItemTitle : ComponentBase
{
	private UISprite m_TitleIcon;

	public override void Awake()
	{
		AttributeList attrList = GetAttrList();
		if (attrList != null)
		{
			List<UISprite> lstSprite = attrList.m_lstSprite;
			m_TitleIcon = lstSprite[0];
		}
	}

	public void SetItemTitle(CItem vItem, int nDepth)
	{
		if (m_TitleIcon != null)
		{
			m_TitleIcon.depth = nDepth;
			m_TitleIcon.gameObject.SetActive(false);
			if (vItem != null)
			{
				if (vItem.IsEquipMent())
				{
					m_TitleIcon.gameObject.SetActive(true);
					m_TitleIcon.spriteName = "";
					int startCount = vItem.StartCount;
					// Example: quality 5 with RMBAttribute above zero gets Icon_tips17_1 at
					// StartCount 2 and Icon_tips14_1 at 3. Quality 6 at StartCount 2 keeps an
					// empty sprite name while the icon stays active.
					if (vItem.GetEquipAttrTab.RMBAttribute > 0)
					{
						switch (vItem.GetQuality())
						{
						case 5:
							if (startCount <= 2)
							{
								m_TitleIcon.spriteName = "Icon_tips17_1";
								break;
							}
							m_TitleIcon.spriteName = "Icon_tips14_1";
							break;
						case 6:
							if (startCount >= 3)
							{
								m_TitleIcon.spriteName = "Icon_tips16_1";
							}
							break;
						}
						return;
					}
					switch (vItem.GetQuality())
					{
					case 5:
						if (startCount >= 3)
						{
							m_TitleIcon.spriteName = "Icon_tips18_1";
						}
						break;
					case 6:
						if (startCount >= 3)
						{
							m_TitleIcon.spriteName = "Icon_tips15_1";
						}
						break;
					}
				}
			}
			else
			{
				if (!m_TitleIcon.gameObject.activeSelf)
				{
					return;
				}
				ClearTitle();
			}
		}
	}

	public void ClearTitle()
	{
		if (m_TitleIcon != null)
		{
			m_TitleIcon.gameObject.SetActive(false);
		}
	}
}

/*
 * Two comparers sort candidate items in ascending order. One compares quality alone. The other
 * compares quality, then Component, then JieLvl, then StartCount, so a later key is read only when
 * all earlier keys are equal.
 */
using System.Collections.Generic;
using Games.Item;

public partial class TipEquipTunShi : ComponentBase
{
	public class TunShiItemCompare : IComparer<CItem>
	{
		public int Compare(CItem x, CItem y)
		{
			// A negative result puts x first, so lower quality sorts earlier. List.Sort is
			// unstable, so items of equal quality keep no fixed order among themselves.
			return x.GetQuality() - y.GetQuality();
		}
	}

	public class TunShiEquipCompare : IComparer<CItem>
	{
		public int Compare(CItem x, CItem y)
		{
			if (x.GetQuality() == y.GetQuality())
			{
				if (x.GetEquipAttrTab.Component == y.GetEquipAttrTab.Component)
				{
					if (x.GetEquipAttrTab.JieLvl == y.GetEquipAttrTab.JieLvl)
					{
						return x.StartCount - y.StartCount;
					}
					return x.GetEquipAttrTab.JieLvl - y.GetEquipAttrTab.JieLvl;
				}
				return x.GetEquipAttrTab.Component - y.GetEquipAttrTab.Component;
			}
			return x.GetQuality() - y.GetQuality();
		}
	}
}

/*
 * Keeps references to one shop product entry's labels, containers, tweens and sprites, all looked
 * up under its root in Awake. Pressing lifts the background one depth above OrgDepth and releasing
 * puts it back, so OrgDepth must be set before the first press. ResetScale returns the root to
 * unit scale.
 */
using UnityEngine;
using Shark;

public class ProductItem : ComponentBase
{
	
	public UILabel m_priceLabel;
	public UILabel m_yuanBaoLabel;
	
	public UILabel m_bindYuanBaoLabel;
	public GameObject m_godBoxContainer;
	
	public GameObject m_moneyContainer;
	public GameObject m_dailyPresentContainer;
	
	public UISprite m_moneyIcon;
	
	public TweenAlpha m_tweenAlpha;
	public TweenPosition m_tweenPos;
	public UIButtonScale m_buttonScale;
	
	public GameObject m_redPoint;
	public UISprite m_bg;
	
	public Tab_RMB m_rmbData;
	
	public override void Awake()
	{
		// Each path is relative to rootTransform, so renaming or moving a child in the prefab
		// makes Find return null and the chained GetComponent or gameObject call throw.
		m_priceLabel = rootTransform.Find("RMBNumLabel").GetComponent<UILabel>();
		m_yuanBaoLabel = rootTransform.Find("MoneyContainer/YuanBaoNumLabel").GetComponent<UILabel>();
		m_bindYuanBaoLabel = rootTransform.Find("MoneyContainer/FirstPresent/NumLabel").GetComponent<UILabel>();
		m_godBoxContainer = rootTransform.Find("GodBoxContainer").gameObject;		
		m_moneyContainer = rootTransform.Find("MoneyContainer").gameObject;		
		m_dailyPresentContainer = rootTransform.Find("MoneyContainer/FirstPresent").gameObject;		
		m_tweenAlpha = rootObj.GetComponent<TweenAlpha>();
		m_tweenPos = rootObj.GetComponent<TweenPosition>();
		m_moneyIcon = rootTransform.Find("MoneyContainer/MoneyBoxIcon").GetComponent<UISprite>();
		m_buttonScale = rootObj.GetComponent<UIButtonScale>();
		m_redPoint = rootTransform.Find("RedPoint").gameObject;
		m_bg = rootTransform.Find("Bg").GetComponent<UISprite>();
		
	}
	
	public int Index { get; set; }
	/// <summary>
	/// Resting depth of the background sprite, e.g. 5 gives depth 6 while pressed and 5 after
	/// release.
	/// </summary>
	public int OrgDepth { get; set; }
	
	public void OnItemPress()
	{
		m_bg.depth = OrgDepth+1;
	}
	
	public void OnItemRelease()
	{
		m_bg.depth = OrgDepth;
	}
	
	public void ResetScale()
	{
		rootTransform.localScale = new Vector3(1,1,1);
	}

}

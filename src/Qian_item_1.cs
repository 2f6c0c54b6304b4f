/*
 * A list entry for the UI that binds its widget fields on Awake from slots of the root object's
 * AttributeList, chosen by fixed position. The item control gets a click handler and its
 * quality-effect and title objects from that same list. Callers then drive the entry through the
 * Selected toggle and ShowHint.
 */
using System;

using UnityEngine;

using Games.GlobeDefine;
using Games.Item;
using Shark;

public class Qian_item_1 : ComponentBase
{
	//-------------
	//component data
	public UISprite m_selectedBg;
	public UISprite m_unselectedBg;
	public UILabel m_nameLabel;
	public GameObject m_itemIconContainer;
	public UIItemCtrl m_itemCtrl;
	public GameObject m_hint;
	public UIScrollView m_scrollView;
	public UIGrid m_grid;

	public int Index { get; set;}

	public CItem m_equipInfo;
	
	public override void Awake()
	{
		SetAttributes();
	}
	
	void SetAttributes()
	{
        AttributeList tAttributeList = rootObj.GetComponent<AttributeList>();

        // The AttributeList slot order is a contract with the prefab: 0 and 1 are the two
        // backgrounds, 2 is the name, 3 is the icon container, 4 is the item control, 5 is the
        // hint, 6 is the scroll view, 7 is the grid, and 8 and 9 are the quality effect and the
        // title.
        m_selectedBg = tAttributeList.m_lstGameObj[0].GetComponent<UISprite>();
        m_unselectedBg = tAttributeList.m_lstGameObj[1].GetComponent<UISprite>();
        m_nameLabel = tAttributeList.m_lstGameObj[2].GetComponent<UILabel>();
        m_itemIconContainer = tAttributeList.m_lstGameObj[3];
        m_itemCtrl = this.CheckAndAddComp<UIItemCtrl>(tAttributeList.m_lstGameObj[4]);
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl.NoneBtnOnClick));
        m_hint = tAttributeList.m_lstGameObj[5];
        m_scrollView = tAttributeList.m_lstGameObj[6].GetComponent<UIScrollView>();
        m_grid = tAttributeList.m_lstGameObj[7].GetComponent<UIGrid>();
        m_itemCtrl.SetQualityEffect(tAttributeList.m_lstGameObj[8]);
        m_itemCtrl.SetItemTitle(tAttributeList.m_lstGameObj[9]);
    }

	public bool Selected
	{
        get
        {
            if (m_selectedBg == null)
            {
                Debug.LogError(" selected bg is null");
                return m_selectedBg.gameObject.activeSelf;

            }
            return m_selectedBg.gameObject.activeSelf;
        }
		// Setting Selected shows exactly one of the two backgrounds, so the getter can read the
		// selected one alone.
		set
		{
			m_selectedBg.gameObject.SetActive(value);
			m_unselectedBg.gameObject.SetActive(!value);
		}
	}

    public void ShowHint(bool isShow)
    {
        m_hint.SetActive(isShow);
    }


}

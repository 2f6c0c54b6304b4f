/*
 * Shows a ShenQi item tip. Init reads the item and its controller from PlayerDataPool, animates
 * the tip in from one side, and fills the name, quality and icon. It then builds the base section
 * and an optional special attribute section from template objects, sums their combat power, sizes
 * the background and clamps the position. Update checks touches every frame and closes the tip (UI
 * 358) when a new touch lands off both its background and the source button.
 */
using Games.Item;
using Games.LogicObj;
using Shark;
using UnityEngine;

public class TipShenQi : ComponentBase
{
	public GameObject m_BgIcon;

	public GameObject m_BaseAttrRoot;

	public GameObject m_MiracleAttrRoot;

	public GameObject m_DescRoot;

	public GameObject m_BaseAttrTip;

	public GameObject m_MiracleOrXiLianAttrTip;

	public UIItemCtrl m_EquipItemCtrl;

	public UIWidget m_AnchorWidget;

	public UISprite m_QuailtyBg;

	public UILabel m_EquipName;

	public UILabel m_EquipCombatValue;

	public UILabel m_DescLabel;

	private UIItemCtrl m_ItemCtrl;

	private CItem m_EquipItem;

	private Tab_CommonItem itemT;

	private Tab_EquipAttr equipT;

	private GameObject m_ButtonGo;

	private float m_fAddCombatPower;

	private float m_fBaseCombatPower;

	/// <summary>
	/// Mapping is by index: game objects 0 to 9, sprite 0 and labels 0 to 2 must be in this order,
	/// and object 7 must carry a UIWidget.
	/// </summary>
	private void InitInspector()
	{
		AttributeList attrList = GetAttrList();
		var m_lstGameObj = attrList.m_lstGameObj;
		var m_lstSprite = attrList.m_lstSprite;
		var m_lstLabel = attrList.m_lstLabel;
		m_BgIcon = m_lstGameObj[0];
		m_BaseAttrRoot = m_lstGameObj[1];
		m_MiracleAttrRoot = m_lstGameObj[2];
		m_DescRoot = m_lstGameObj[3];
		m_BaseAttrTip = m_lstGameObj[4];
		m_MiracleOrXiLianAttrTip = m_lstGameObj[5];
		m_EquipItemCtrl = this.CheckAndAddComp<UIItemCtrl>(m_lstGameObj[6]);
		m_EquipItemCtrl.SetQualityEffect(m_lstGameObj[8]);
		m_EquipItemCtrl.SetItemTitle(m_lstGameObj[9]);
		m_AnchorWidget = m_lstGameObj[7].GetComponent<UIWidget>();
		m_QuailtyBg = m_lstSprite[0];
		m_EquipName = m_lstLabel[0];
		m_EquipCombatValue = m_lstLabel[1];
		m_DescLabel = m_lstLabel[2];
	}

	public override void Awake()
	{
		InitInspector();
	}

	public override void Update()
	{
		CheckToClose();
	}

	private void ScaleEffect(bool bIsRight)
	{
		if (m_AnchorWidget != null)
		{
			// A tip opening to the right pins the top-left corner and shifts every child right by
			// half the widget width. The left case mirrors this with the top-right corner and a
			// negative offset.
			if (bIsRight)
			{
				m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
				for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
				{
					m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0f, 0f);
				}
			}
			else
			{
				m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
				for (int j = 0; j < m_AnchorWidget.transform.childCount; j++)
				{
					m_AnchorWidget.transform.GetChild(j).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0f, 0f);
				}
			}
			TweenScale tweenScale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
			if (tweenScale == null)
			{
				tweenScale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
			}
			tweenScale.from = Vector3.zero;
			tweenScale.to = new Vector3(1f, 1f, 1f);
			tweenScale.style = UITweener.Style.Once;
			tweenScale.duration = 0.25f;
			tweenScale.delay = 0f;
			tweenScale.ignoreTimeScale = true;
			// Because time scale is ignored, the 0.25 s grow animation keeps running even when
			// game time is slowed or paused.
			tweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0.001708984f, 2.513753f, 2.513753f), new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f), new Keyframe(1f, 1f, 0.09053117f, 0.09053117f));
		}
	}

	public void Init(Vector3 pos, bool bIsRight, int nLevel)
	{
		ScaleEffect(bIsRight);
		m_EquipItem = GameManager.gameManager.PlayerDataPool.TipItem;
		m_ItemCtrl = GameManager.gameManager.PlayerDataPool.ItemCtrl;
		if (m_ItemCtrl != null)
		{
			m_ButtonGo = m_ItemCtrl.rootObj;
		}
		else
		{
			m_ButtonGo = null;
		}
		// TipItem is read a second time here. A missing item or common item row logs an error and
		// returns before anything is filled.
		m_EquipItem = GameManager.gameManager.PlayerDataPool.TipItem;
		if (m_EquipItem == null)
		{
			Debug.LogError("Error");
			return;
		}
		itemT = m_EquipItem.GetCommonItemTab;
		if (itemT == null)
		{
			Debug.LogError("Error");
			return;
		}
		// nLevel is turned into a quality that picks both the background sprite and the item
		// control's quality.
		int shenQiQuality = PopTip.GetShenQiQuality(nLevel);
		if (m_QuailtyBg != null)
		{
			m_QuailtyBg.spriteName = PopTip.GetQualityBg(shenQiQuality);
		}
		// Order matters. The attribute builders add to the combat power fields before
		// InitAddCombatValue sums them, and UpdateSize runs last because it measures the sections
		// they create.
		InitBaseInfo(shenQiQuality);
		InitBaseAttr();
		InitMiracleAttr();
		InitAddCombatValue();
		InitDesc();
		UpdateSize(pos, bIsRight);
	}

	private void CheckLine()
	{
		if (m_MiracleAttrRoot.transform.childCount == 0)
		{
			if (m_BaseAttrRoot.transform.childCount > 0)
			{
				this.CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject).CloseLine();
			}
		}
		else
		{
			this.CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject).CloseLine();
		}
	}

	private void InitDesc()
	{
		if (m_DescLabel != null)
		{
			m_DescLabel.text = itemT.Tips.Replace("[43596b]", "");
		}
	}

	private void InitAddCombatValue()
	{
		// The int cast truncates any fraction; for example, 120.4 + 30.9 = 151.3 displays as 151.
		int combatValue = (int)(m_fAddCombatPower + m_fBaseCombatPower);
		m_EquipCombatValue.text = combatValue.ToString();
	}

	private void InitBaseInfo(int nQuality)
	{
		m_EquipItemCtrl.ChangeItem(m_EquipItem);
		m_EquipItemCtrl.SetShenQiItemQuality(nQuality);
		m_EquipName.text = itemT.Name;
	}

	private void UpdateSize(Vector3 pos, bool bIsRight)
	{
		// 172 is the fixed part of the height. Example with a base section of 100 and a special
		// section of 80: the special root sits at -120 and the body reaches 200. The description
		// then sits at -220, the body ends at 260, and the height is 172 + 260 + 30 = 462.
		int height = 172;
		int bodyHeight = 0;
		if (m_BaseAttrRoot.transform.childCount != 0)
		{
			BaseAttrTip baseAttrTip = this.CheckAndAddComp<BaseAttrTip>(m_BaseAttrRoot.transform.GetChild(0).gameObject);
			bodyHeight += baseAttrTip.BaseAttrHeight;
		}
		if (m_MiracleAttrRoot.transform.childCount != 0)
		{
			bodyHeight += 20;
			m_MiracleAttrRoot.transform.localPosition = new Vector3(0f, -bodyHeight, 0f);
			MiracleOrXiLianAttrTip miracleOrXiLianAttrTip = this.CheckAndAddComp<MiracleOrXiLianAttrTip>(m_MiracleAttrRoot.transform.GetChild(0).gameObject);
			bodyHeight += miracleOrXiLianAttrTip.MiracleAttrHeight;
		}
		bodyHeight += 20;
		m_DescRoot.transform.localPosition = new Vector3(0f, -bodyHeight, 0f);
		bodyHeight += 40;
		height += bodyHeight + 30;
		m_BgIcon.GetComponent<UISprite>().height = height;
		float bgWidth = m_BgIcon.GetComponent<UISprite>().width;
		float bgHeight = height;
		if (bIsRight)
		{
			pos.x += bgWidth / 2f;
		}
		else
		{
			pos.x -= bgWidth / 2f;
		}
		UIRoot uIRoot = UIRoot.list[0];
		if (uIRoot == null)
		{
			Debug.LogError("UIRoot is null !");
		}
		// If the tip would reach past the bottom of the screen, pos.y is raised so its full height
		// fits. For example, a manualHeight of 720 and a height of 462 lift pos.y from -200 to
		// 102.
		float halfScreenHeight = uIRoot.manualHeight / 2;
		if (pos.y + halfScreenHeight < bgHeight)
		{
			pos.y = bgHeight - halfScreenHeight;
		}
		rootObj.transform.localPosition = pos;
	}

	private void InitBaseAttr()
	{
		// The section is built only once: if the root already has a child, nothing is added, so a
		// repeated Init does not add its combat power again.
		if (!(m_BaseAttrTip != null) || m_BaseAttrRoot.transform.childCount != 0)
		{
			return;
		}
		GameObject baseAttrObj = NGUITools.AddChild(m_BaseAttrRoot, m_BaseAttrTip);
		BaseAttrTip baseAttrTip = this.CheckAndAddComp<BaseAttrTip>(baseAttrObj);
		baseAttrTip.InitShenQiBaseAttr(itemT.UseParam, m_EquipItem.ShenQiLvl);
		m_fBaseCombatPower += baseAttrTip.BaseCombatPower;
		m_fAddCombatPower += baseAttrTip.AddCombatPower;
	}

	private void InitMiracleAttr()
	{
		if (!CheckShenQiSpecialAttr())
		{
			return;
		}
		if (m_MiracleAttrRoot.transform.childCount == 0)
		{
			GameObject miracleAttrObj = NGUITools.AddChild(m_MiracleAttrRoot, m_MiracleOrXiLianAttrTip);
			MiracleOrXiLianAttrTip miracleOrXiLianAttrTip = this.CheckAndAddComp<MiracleOrXiLianAttrTip>(miracleAttrObj);
			miracleOrXiLianAttrTip.InitShenQiAttr(itemT.UseParam, m_EquipItem.ShenQiLvl);
			m_fBaseCombatPower += miracleOrXiLianAttrTip.BaseCombatPower;
		}
	}

	private bool CheckShenQiSpecialAttr()
	{
		bool result = false;
		// Level-up rows are keyed UseParam * 1000 + ShenQiLvl; for example, 12 and level 5 give
		// 12005. The special section is shown only when that row exists and its fourth attribute
		// id is not -1.
		int levelUpId = itemT.UseParam * 1000 + m_EquipItem.ShenQiLvl;
		Tab_ArtifactBaseLevelUp levelUp = DataInstance<Tab_ArtifactBaseLevelUp>.Instance.GetDataById(levelUpId);
		if (levelUp != null && levelUp.AttrIdList[3] != -1)
		{
			result = true;
		}
		return result;
	}

	public void CheckToClose()
	{
		if (Input.touchCount <= 0)
		{
			return;
		}
		bool shouldClose = true;
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch touch = Input.GetTouch(i);
			// A touch that is moving, held still or ending keeps the tip open. So only touches in
			// another phase, such as one just beginning, can close it, and only if none of them
			// hits the background or the source button.
			if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Stationary)
			{
				shouldClose = false;
				break;
			}
			RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
			foreach (RaycastHit raycastHit in hits)
			{
				if (raycastHit.collider.gameObject == m_BgIcon)
				{
					shouldClose = false;
					break;
				}
				if (m_ButtonGo != null && raycastHit.collider.gameObject == m_ButtonGo)
				{
					shouldClose = false;
					break;
				}
			}
			if (!shouldClose)
			{
				break;
			}
		}
		if (shouldClose)
		{
			ClosePopEquipUI();
		}
	}

	public void ClosePopEquipUI()
	{
		// Clears the controller reference before closing UI 358.
		m_ItemCtrl = null;
		UIManager.CloseUI(358);
	}
}

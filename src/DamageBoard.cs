/*
 * Shows a floating damage number. Awake takes the fonts and an animator from the attribute list
 * and prepares a white, outlined label on the root object. ActiveDamageBoard then looks up a
 * display type and styles the label's text, gradient, outline and font. It also restarts a fade
 * tween, places the root at the given position facing the main camera, starts an animation and
 * rebinds a billboard. Remove only hides the root, so the same board can be activated again.
 * DamageBoardLoadInfo holds, unchanged, the four values a later activation call takes.
 */
using System;
using UnityEngine;


public class DamageBoard  : ComponentBase
{
	private Transform  						m_DamageBoardRootTransform;      //UI根节点
		
	private UILabel                         m_DamageBoardLabel;                 //伤害值节点

	private UniformAcceleratedMotion        m_UAMotion;            //缓动类属性

    private BillBoard m_BillBoard;
	private TweenAlpha   m_TweenAlphaMinus = null;

	private float                           m_ShowTime;

	public UIFont m_PlayerSkillDamageFont;
	public UIFont m_OtherSkillDamageFont;
	public Animator m_Anima;
	
	public UILabel DamageBoardLabel
	{
		get
		{
			return m_DamageBoardLabel;
		}
	}
	
	public float ShowTime
	{
		get
		{
			return m_ShowTime;
		}
		set
		{
			m_ShowTime = value;
		}
	}

	public override void Awake()
	{
		AttributeList attrs = GetAttrList();
		// Font index 0 is used for player skills and index 1 for other damage, so the attribute
		// list needs both entries.
		m_PlayerSkillDamageFont = attrs.m_fonts[0];
		m_OtherSkillDamageFont = attrs.m_fonts[1];
		m_Anima = attrs.m_animators[0];
		
		if (null == m_DamageBoardRootTransform)
		{
			m_DamageBoardRootTransform = rootObj.transform;
		}
		
		if (null == m_DamageBoardLabel)
		{
            // Awake searches the children for a label, while ActiveDamageBoard checks only the
            // root itself; either one adds a label on the root if none is found.
            m_DamageBoardLabel = rootObj.GetComponentInChildren<UILabel>();
			if ( m_DamageBoardLabel == null )
			{
                m_DamageBoardLabel = rootObj.AddComponent<UILabel>();
			}
			
		}
		
		if (m_DamageBoardLabel == null)
		{
			return;
		}

		m_DamageBoardLabel.effectStyle = UILabel.Effect.Outline;
		m_DamageBoardLabel.color  = Color.white;


		if (null == m_UAMotion)
		{
			m_UAMotion = m_DamageBoardLabel.gameObject.AddComponent<UniformAcceleratedMotion>();
		}
	}
	
	public void Remove()
	{
        m_DamageBoardRootTransform.gameObject.SetActive(false);
	}

    public bool ActiveDamageBoard(int nType, string strValue, Vector3 pos, bool isPlayerSkill = true)
    {
		Shark.Tab_DamageBoardType tab_DamageBoardType = null;
		// If the row for this type is null, an error is logged and row 0 is used.
		tab_DamageBoardType = DamageBoardManager.DamageBoardType[nType];
		if( null == tab_DamageBoardType)
		{
			Debug.LogError("tab_DamageBoardType == null!!!!!!!!!!!!!"+nType );
			tab_DamageBoardType = DamageBoardManager.DamageBoardType[0];
		}

		string textColor = tab_DamageBoardType.TextColor;
		string outlineColor = tab_DamageBoardType.OutlineColor;

		float fontSize = tab_DamageBoardType.TextSize;

		if( null == m_DamageBoardRootTransform)
		{
			m_DamageBoardRootTransform = rootObj.transform;
		}

		if( null == m_DamageBoardLabel)
		{
			m_DamageBoardLabel = rootObj.GetComponent<UILabel>();
			if( null == m_DamageBoardLabel)
			{
				m_DamageBoardLabel = rootObj.AddComponent<UILabel>();
			}
			
		}
		
		if (m_DamageBoardLabel == null)
		{
			return false;
		}

		m_DamageBoardLabel.effectStyle = UILabel.Effect.Outline;
		m_DamageBoardLabel.color  = Color.white;


		if (null == m_Anima)
		{
			m_Anima = rootObj.GetComponentInChildren<Animator>();
		}
		
        if (null == m_BillBoard)
        {
            // m_Anima must be set by this point, from Awake or the child search above, because the
            // billboard is placed on its object.
            m_BillBoard = CheckAndAddComp<BillBoard>(m_Anima.gameObject);
        }

		if (null == m_TweenAlphaMinus)
		{
			m_TweenAlphaMinus = m_DamageBoardLabel.gameObject.AddComponent<TweenAlpha>();
		}
		
		// Rewinds the fade so that a reused board starts fully opaque again.
		m_TweenAlphaMinus.ResetToBeginning();

		m_DamageBoardRootTransform.gameObject.SetActive(true);
		// The text comes from a client dictionary entry, with the type's text colour and the value
		// filled in.
		m_DamageBoardLabel.text = StrDictionary.GetClientDictionaryString("#{11103}" , textColor , strValue);

		m_DamageBoardLabel.gradientTop = UIManager.Instance().getColorByString(tab_DamageBoardType.GradientTop);
		m_DamageBoardLabel.gradientBottom = UIManager.Instance().getColorByString(tab_DamageBoardType.GradientBottom);

		m_DamageBoardLabel.effectColor = UIManager.Instance().getColorByString(outlineColor);
		if( isPlayerSkill == true)
		{
			m_DamageBoardLabel.bitmapFont = m_PlayerSkillDamageFont;
		}
		else
		{
			m_DamageBoardLabel.bitmapFont = m_OtherSkillDamageFont;
		}
		
		
        m_TweenAlphaMinus.enabled = true;

		
		
		{
			//客户端表配置 tab_DamageBoardType
			m_TweenAlphaMinus.from = 1.0f;
            m_TweenAlphaMinus.to = 0.0f;
            m_TweenAlphaMinus.delay = tab_DamageBoardType.FadeStartTime;
            // A negative fade duration is clamped, so -0.5 becomes 0.
            m_TweenAlphaMinus.duration = Mathf.Max(tab_DamageBoardType.FadeDurationTime, 0.0f);
			m_DamageBoardRootTransform.position = pos;
			m_DamageBoardRootTransform.localScale = Vector3.one;
			// The type's TextSize scales the label evenly; for example, 1.5 gives a scale of (1.5,
			// 1.5, 1.5).
			m_DamageBoardLabel.transform.localScale = fontSize * Vector3.one;
			m_DamageBoardLabel.transform.localPosition = Vector3.zero;
			m_DamageBoardRootTransform.localRotation = Quaternion.LookRotation(Vector3.forward, Vector3.up);
			if(null != Camera.main)
			{
				// Moves the board one unit along the camera's back direction. It then aims the
				// board along that direction, using the camera's up vector, and turns it 180
				// degrees about Y, so it ends up facing along the camera's forward.
				m_DamageBoardRootTransform.position += Camera.main.transform.rotation * Vector3.back;
				Vector3 vUp = Camera.main.transform.rotation * Vector3.up;
				m_DamageBoardRootTransform.LookAt(m_DamageBoardRootTransform.position + Camera.main.transform.rotation * Vector3.back, vUp);
				
				m_DamageBoardRootTransform.Rotate(Vector3.up * 180.0f);
				
			}
			// Records the activation time in Time.time seconds.
			ShowTime = Time.time;
        }

        m_DamageBoardLabel.color = Color.white;
        // The animator parameter name comes from the type row and is set to true on every
        // activation.
        m_Anima.SetBool(tab_DamageBoardType.AnimaName, true);
        m_BillBoard.BindObj = m_Anima.gameObject;
        m_BillBoard.ResetBillBoardPosition();
		return true;
    }

    public void LateUpdate()
    {
        // The billboard's LateUpdate is called here explicitly each frame.
        if(m_BillBoard != null)
            m_BillBoard.LateUpdate();
    }
}

public class DamageBoardLoadInfo
{
	private int m_nType;
	private string m_szValue;
	private Vector3 m_pos;
	private bool m_IsMenPaiSkill;
	public int Type
	{
		get{return m_nType;}
	}
	public string Value
	{
		get { return m_szValue; }
	}
	public Vector3 Pos
	{
		get
		{
			return m_pos;
		}
	}
	public bool IsMenPaiSkill
	{
		get { return m_IsMenPaiSkill; }
	}
	private DamageBoardLoadInfo()
	{}
	/// <summary>
	/// This is the only public constructor, and each field is set once here.
	/// </summary>
	public DamageBoardLoadInfo(int nType, string szValue,Vector3 pos, bool isMenPaiSkill)
	{
		m_nType = nType;
		m_szValue = szValue;
		m_pos = pos;
		m_IsMenPaiSkill = isMenPaiSkill;
	}
}

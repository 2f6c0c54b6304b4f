/*
 * A short text popup, shown as UI 148, that displays PlayerDataPool.StrMsgToPop and places itself
 * once near PlayerDataPool.StrMsgBoxPos. Its background is sized to the label, it is shifted right
 * by half its width, and it is pushed up if it would sit too low on the UIRoot's manual height.
 */
using UnityEngine;

public class PopStrMsg : ComponentBase
{
	private UILabel m_msgLabel = null;
    private UISprite m_bgSprite = null;

	/// <summary>
	/// Positioning happens once. Update calls LateUpdate directly each frame until this is set.
	/// </summary>
	bool m_isUpdatedPosit = false;

      void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        m_msgLabel = attrList.m_lstLabel[0];
        m_bgSprite = attrList.m_lstSprite[0];
    }

    public override void Awake()
    {
        InitInspector();
        Init();
    }

    public override void Update()
    {
        CheckToClose();
        LateUpdate();
    }

    void Init()
    {
        m_msgLabel.text = GameManager.gameManager.PlayerDataPool.StrMsgToPop;
    }

    void LateUpdate()
    {
        if(!m_isUpdatedPosit)
        {
            UpdatePosition();
        }
    }

    public void UpdatePosition()
    {
		Vector3 pos = GameManager.gameManager.PlayerDataPool.StrMsgBoxPos;
		// Example: a 40-high label gives a 60-high background. With manualHeight 720 the half
		// height is 360, so any y below 60-360 = -300 is raised to -300.
		m_bgSprite.height = m_msgLabel.height + 20;

		float nWidth = m_bgSprite.width;
		float nHeight = m_bgSprite.height;
		pos.x += nWidth/2;

		UIRoot root = UIRoot.list[0];
		if(null == root)
		{
			Debug.LogError("UIRoot is null !");
		}

		float nOffsetY1 = root.manualHeight / 2;
		if (pos.y + nOffsetY1 < nHeight)
		{
			pos.y = nHeight - nOffsetY1;
		}
		rootObj.transform.localPosition = pos;
        m_isUpdatedPosit = true;
    }

    public void CheckToClose()
    {
    }

    public void ClosePopStrMsgUI()
    {
        UIManager.CloseUI(148);
    }
}

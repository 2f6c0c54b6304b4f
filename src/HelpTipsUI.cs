/*
 * Runs a help message box: OpenWaitBox asks the UI manager to show it, and once it is shown
 * OnOpenWaitBox unpacks the title, text and alignment and calls ShowMessageBox on the singleton
 * instance. ShowMessageBox sets the title, then SetTextAutoAdapt sizes the background and places
 * the text and buttons from the label's height. The close, OK and cancel buttons all close the
 * box, and Update also closes it when a touch lands outside the background.
 */
using UnityEngine;

public class HelpTipsUI : UIControllerBase<HelpTipsUI>
{
    #region MemberVariable

    private UILabel labelTitle;
    private UILabel labelText;
    private GameObject m_MessageBoxOKButton;
    private GameObject m_MessageBoxCancelButton;
    private UILabel m_MessageBoxCancelLabel;
    private GameObject detailBandRoot;
    private UISprite sprBackGround;

    float TextHeight;

    /// <summary>
    /// Layout values in local units, set in InitVariables: the text's distance from the top, a
    /// spacing above the buttons, the button height and the margin under the buttons.
    /// </summary>
    int m_TextOffsetY;
    int m_ButtonOffset;
    int m_TestButtonHeight;
    int m_BtnBottom;

    #endregion


    #region LifeCycle

    private void InitVariables()
    {
        TextHeight = -1;

        m_TextOffsetY = 82;
        m_ButtonOffset = 40;
        m_TestButtonHeight = 38;
        m_BtnBottom = 40;
    }
    public override void Awake()
    {
        InitVariables();
        SetAttributes();
        // SetInstance comes last, so by the time Instance() can return this box, which
        // OnOpenWaitBox relies on, its references and click handlers are in place.
        SetInstance(this);
    }

    private void SetAttributes()
    {
        AttributeList m_Attr = GetAttrList();
        labelTitle = m_Attr.m_lstGameObj[(int)UIInfo.Helptips.LabelTitle].GetComponent<UILabel>();
        labelText = m_Attr.m_lstGameObj[(int)UIInfo.Helptips.LabelText].GetComponent<UILabel>();
        m_MessageBoxOKButton = m_Attr.m_lstGameObj[(int)UIInfo.Helptips.MessageBoxOKButton];
        m_MessageBoxCancelButton = m_Attr.m_lstGameObj[(int)UIInfo.Helptips.MessageBoxCancelButton];
        m_MessageBoxCancelLabel = m_Attr.m_lstGameObj[(int)UIInfo.Helptips.MessageBoxCancelButtonLabel].GetComponent<UILabel>();
        detailBandRoot = m_Attr.m_lstGameObj[(int)UIInfo.Helptips.DetailBandRoot];
        sprBackGround = m_Attr.m_lstGameObj[(int)UIInfo.Helptips.SprBackGround].GetComponent<UISprite>();

        //close button
        EventDelegate close = new EventDelegate(new EventDelegate.Callback(CloseBtnOnClick));
        // Entry 7 of the attribute list gets the close handler.
        m_Attr.m_lstGameObj[7].GetComponent<UIButton>().onClick.Add(close);
        //ok button
        EventDelegate ok = new EventDelegate(new EventDelegate.Callback(OkBtnOnClick));
        m_MessageBoxOKButton.GetComponent<UIButton>().onClick.Add(ok);
        //cancle button
        EventDelegate cancle = new EventDelegate(new EventDelegate.Callback(CancleBtnOnClick));
        m_MessageBoxCancelButton.GetComponent<UIButton>().onClick.Add(cancle);
    }

    public override void Update()
    {
        CheckToClose();
    }

    #endregion

    #region CheckToCloseUIRegion

    /// <summary>
    ///  点击非本UI就关闭
    /// </summary>
    private void CheckToClose()
    {
        if (Input.touchCount > 0)
        {
            // Despite its name, this flag stays true only when no touch's raycast hits the
            // background, and then the box closes; with no touches at all nothing happens.
            bool isAllTouchOverBgUI = true;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                // RaycastAll returns every collider along the ray, so the background counts even
                // when another collider lies in front of it.
                RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(t.position));
                foreach (RaycastHit hit in hits)
                {
                    if (hit.collider.gameObject == sprBackGround.gameObject)
                    {
                        isAllTouchOverBgUI = false;
                        break;
                    }
                }
                if (isAllTouchOverBgUI == false)
                {
                    break;
                }
            }
            if (isAllTouchOverBgUI)
            {
                UIManager.CloseUI(UIInfo.HelpMessageBox);
            }
        }
    }
    #endregion

    // 自动调整文本框大小
    public void SetTextAutoAdapt(string text, NGUIText.Alignment tType)
    {
        // The title is reactivated first so an earlier hidden state does not stick; it is hidden
        // again below if its text is empty.
        labelTitle.gameObject.SetActive(true);
        bool bTitleIsNull = (labelTitle.text == "");
        bool bNoButton = (!m_MessageBoxOKButton.activeSelf && !m_MessageBoxCancelButton.activeSelf);
        int extraOffsetX = 0;

        labelText.text = text;
        labelText.alignment = tType;

        // 文本框底边到文本的距离
        int textOffSetY = m_TextOffsetY;
        // 文本框总高度
        int boardHeight = textOffSetY + labelText.height + m_TestButtonHeight + m_ButtonOffset + m_BtnBottom;
        Vector3 vec = Vector3.zero;
        boardHeight += extraOffsetX;

        // 只有文本
        if (bNoButton)
        {
            boardHeight -= (m_ButtonOffset + m_TestButtonHeight);
        }
        if (bTitleIsNull)
        {
            labelTitle.gameObject.SetActive(false);
        }

        // 调整文本
        vec = labelText.transform.localPosition;
        vec.y = -m_TextOffsetY;
        labelText.transform.localPosition = vec;

        // 调整按钮
        vec = m_MessageBoxOKButton.transform.localPosition;
        // Buttons are centred half their height above the bottom margin: for a 300 board, y = -300
        // + 40 + 19 = -241. Both are placed even when inactive.
        vec.y = -boardHeight + (m_BtnBottom + m_TestButtonHeight / 2);
        m_MessageBoxOKButton.transform.localPosition = vec;

        vec = m_MessageBoxCancelButton.transform.localPosition;
        vec.y = -boardHeight + (m_BtnBottom + m_TestButtonHeight / 2);
        m_MessageBoxCancelButton.transform.localPosition = vec;

        vec = labelText.transform.localPosition;
        vec.x -= labelText.width / 2 + 5;
        vec.y += 10;

        // 文本框背景图
        sprBackGround.height = boardHeight;
        vec.x = 0;
        // The background is moved to -boardHeight/2; in the 300 example it sits at y = -150.
        vec.y = -boardHeight / 2;
        sprBackGround.gameObject.transform.localPosition = vec;
    }


    public void OkBtnOnClick()
    {
        UIManager.CloseUI(UIInfo.HelpMessageBox);
    }

    public void CancleBtnOnClick()
    {
        UIManager.CloseUI(UIInfo.HelpMessageBox);
    }

    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(UIInfo.HelpMessageBox);
    }

    // 操作提示
    public void ShowMessageBox(string title, string text, NGUIText.Alignment tType = NGUIText.Alignment.Left)
    {
        if (TextHeight < 0)
        {
            TextHeight = NGUIText.CalculatePrintedSize(" ").y;
        }
        // The title must be set before SetTextAutoAdapt, which hides the title object when its
        // text is empty.
        labelTitle.text = title;
        SetTextAutoAdapt(text, tType);
    }


    static private void OnOpenWaitBox(bool bSuccess, object[] param)
    {
        // If the manager reports the box failed to open, nothing is shown; params arrive in the
        // order OpenWaitBox passed them, and fewer than three are logged and ignored.
        if(!bSuccess)
        {
            return;
        }
        HelpTipsUI pIntanceUI = HelpTipsUI.Instance();
        if(pIntanceUI != null)
        {
            if(param == null || param.Length < 3)
            {
                Debug.LogError("HelpTipsUI params error!!!");
                return;
            }
            string strTitle = (string)param[0];
            string strText = (string)param[1];
            NGUIText.Alignment Alignment = (NGUIText.Alignment)param[2];
            pIntanceUI.ShowMessageBox(strTitle, strText, (NGUIText.Alignment)Alignment);
        }
    }
   
    static public void OpenWaitBox(string text, string title, NGUIText.Alignment tType = NGUIText.Alignment.Left)
    {        
        // Title is passed before text here, matching how OnOpenWaitBox reads param[0] and
        // param[1], even though this method takes text first.
        UIManager.ShowUI(UIInfo.HelpMessageBox, OnOpenWaitBox, title, text, tType);
    }
}

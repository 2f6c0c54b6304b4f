/*
 * Shows or hides an analyze button by player level and, on a click, opens either a message test UI
 * or a tip UI placed beside the button. Awake wires the click, registers the level and
 * analyze-state handlers for this panel and sets the button's visibility once. It also listens for
 * name-tagged enable and disable events that add or remove those handlers as the panel object is
 * toggled. The red-point list in UpAndRedPointManager is read in place and, on a click, reordered
 * in place.
 */
using System.Collections.Generic;

using UnityEngine;

public class OtherBtnPanelLogic : ComponentBase
{
    private GameObject m_AnalyzeBtn;
    private GameObject m_AnaylzeEffect;
    private void InitInspector()
    {
        AttributeList attr = this.GetAttrList();
        List<GameObject> m_LstRes = attr.m_lstGameObj;
        List<UIButton> m_LstButton = attr.m_lstUIButton;
        m_AnalyzeBtn = m_LstRes[0];
        m_AnaylzeEffect = m_LstRes[1];
        // The effect object is given a ZhuanEffect component, and only the first button in
        // m_lstUIButton is wired to the click handler.
        CheckAndAddComp<ZhuanEffect>(m_AnaylzeEffect);
        m_LstButton[0].onClick.Add(new EventDelegate(CombatPowetBtnOnClick));
    }
    public override void Awake()
    {
        InitInspector();
        // Awake registers the per-panel handlers itself by passing the panel's own name; the
        // string events later repeat this when the panel is enabled and undo it when it is
        // disabled, but only for names IsEqualObjName accepts.
        HandleOnEnable(rootObj.name);
        Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.TO_ENABLE_SELF_HANDLE_ONENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.TO_ENABLE_SELF_HANDLE_ONDISABLE, HandleOnDisable);
    }
    private void Start()
    {
        // Level 50 is the threshold: at or above it the button is shown, and below it the button
        // is hidden.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 50)
        {
            if (m_AnalyzeBtn.activeSelf == false)
            {
                m_AnalyzeBtn.SetActive(true);
            }
        }
        else
        {
            if (m_AnalyzeBtn.activeSelf == true)
            {
                m_AnalyzeBtn.SetActive(false);
            }
        }
    }
   
    private void HandleOnEnable(string str)
    {
        if (false == IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent(EEventType.PLAYER_INFO_CHANGE, UpdateLevelLabel);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.SET_ANALYZE_BUTTON_STATE, SetAnalyzeBtnState);
    }
    private void HandleOnDisable(string str)
    {
        if (false == IsEqualObjName(str))
            return;
       
        CEventManager.Instance.UnRegisterEvent(EEventType.PLAYER_INFO_CHANGE, UpdateLevelLabel);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.SET_ANALYZE_BUTTON_STATE, SetAnalyzeBtnState);
    }
    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.TO_ENABLE_SELF_HANDLE_ONENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.TO_ENABLE_SELF_HANDLE_ONDISABLE, HandleOnDisable);
    }

    private void UpdateLevelLabel()
    {
        // Unlike Start, this only ever shows the button on a level change; it does not hide it
        // again when the level is below 50.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 50)
        {
            if (m_AnalyzeBtn.activeSelf == false)
            {
                m_AnalyzeBtn.SetActive(true);
            }
        }

    }
    //点击战力排行按钮
    public void CombatPowetBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        GameManager.gameManager.UpAndRedPointManager.SelectType = UpAndRedPointManager.ESelectType.RedPoint;
        List<int> temp = GameManager.gameManager.UpAndRedPointManager.UpAndRedPointList;

        // When the list is empty, or holds only the value 100, the message test UI opens instead
        // of the tip.
        if (temp.Count == 0 || (temp.Count == 1 && temp[0] == 100))
        {
            UIManager.ShowUI(EUIID.MessageTestUI);
        } 
        else
        {
            if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 50)
            {
                // temp is the manager's own list, so these lines change it. The first 100 is
                // removed, and 100 is appended unless another copy remains, which leaves it at the
                // end; for example, 100, 5, 7 becomes 5, 7, 100.
                if (temp.Contains(100) == true)
                {
                    temp.Remove(100);
                }
                if (temp.Contains(100) == false)
                {
                    temp.Add(100);
                }
            }
            // The tip's anchor is the button's world position converted into the local space of
            // UIRoot.list[0], then moved left by 1.8 button widths and up by half the button's
            // height; a 100×40 widget gives x − 180 and y + 20.
            Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(m_AnalyzeBtn.transform.position);
            pos.x -= m_AnalyzeBtn.transform.GetComponent<UIWidget>().width * 1.8f;
            pos.y += m_AnalyzeBtn.transform.GetComponent<UIWidget>().height / 2;
            GameManager.gameManager.PlayerDataPool.ChatUrlPosition = pos;
            UIManager.ShowUI(EUIID.TipUI);
        }
    }
    private void SetAnalyzeBtnState(bool bSet)
    {
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 50)
        {
            List<int> temp = GameManager.gameManager.UpAndRedPointManager.UpAndRedPointList;
            // The effect shows only when the list holds something other than a lone 100, the same
            // test the click handler uses; below level 50 the effect is left as it is.
            if (temp.Count == 0 || (temp.Count == 1 && temp[0] == 100))
            {
                if (m_AnaylzeEffect.activeSelf == true)
                {
                    m_AnaylzeEffect.SetActive(false);
                }
            }
            else
            {
                if (m_AnaylzeEffect.activeSelf == false)
                {
                    m_AnaylzeEffect.SetActive(true);
                }
            }
        }
    }
}

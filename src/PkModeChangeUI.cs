/*
 * Shows a PK mode window. Each button plays the same click sound, then either sends a
 * CG_ChangePkModel request carrying the chosen mode id or closes the window. Awake wires the four
 * buttons by their position in the attribute list, and Dispose removes those handlers.
 */
using Shark;
using ixlavo.hotfix;
using UnityEngine;
using static Shark.GC_DispatchEventList;
using System.Collections.Generic;

public class PkModeChangeUI:ComponentBase
{
    private void InitInspector()
    {
        // The list order fixes the mapping: index 0 is peace, 1 is force, 2 is all and 3 is close.
        // A list with fewer than four buttons throws here.
        List<UIButton> lstBtns = GetAttrList().m_lstUIButton;
        lstBtns[0].onClick.Add(new EventDelegate(OnClickPeaceBtn));
        lstBtns[1].onClick.Add(new EventDelegate(OnClickForceBtn));
        lstBtns[2].onClick.Add(new EventDelegate(OnClickAllBtn));
        lstBtns[3].onClick.Add(new EventDelegate(OnClickCloseBtn));
    }

    public override void Awake()
    {
        InitInspector();
    }

    // A closed window is kept and gets a new component when shown again, so the handlers added
    // in InitInspector are cleared here.
    public override void Dispose()
    {
        foreach (UIButton btn in rootObj.GetComponent<AttributeList>().m_lstUIButton)
        {
            Utils.RemoveButtonOnClickEnvent(btn);
        }
    }

    public void OnClickPeaceBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        ChangePKMode((int)E_PkModel.Peace);
    }

    public void OnClickForceBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        ChangePKMode((int)E_PkModel.Force);
    }

    public void OnClickAllBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        ChangePKMode((int)E_PkModel.All);
    }

    public void OnClickCloseBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        UIManager.CloseUI(TABLE.FORM_PKMODEL);
    }
    
    /// <summary>
    /// This only sends the request, and the window stays open. Nothing here waits for or reads a
    /// reply.
    /// </summary>
    private void ChangePKMode(int type)
    {
        GC_SearchFriend_Ret.CG_ChangePkModel hMessage = new GC_SearchFriend_Ret.CG_ChangePkModel();
        hMessage.PkModelId = type;
        NetworkSystem.Instance.SendMessage(hMessage);
    }
}

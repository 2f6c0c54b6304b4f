/*
 * Runs a confirmation popup for saving a part's dye scheme: it names the part, shows the part's
 * saved colours as swatches and lets one be picked. Show stores the part unit and a callback,
 * resets the pick and builds the swatches. Clicking a swatch records its list index. The save
 * button hides the popup and passes the part and that index to the callback. The two close buttons
 * only hide the popup.
 */
using System;
using Shark;
using UnityEngine;

/// <summary>
/// 试穿保存染色方案提示界面
/// </summary>
public class AvatarSaveTipLogic : ComponentBase
{
    /// <summary>
    /// Receives the part shown and the chosen index into its ColorList, or -1 if nothing was
    /// picked.
    /// </summary>
    public delegate void AvatarTipDelegate(AvatarPartUnit vPartUnit,  int nSelectIndex);

    private GameObject m_ColorContainer;
    private UILabel m_Content;
    private AvatarPartUnit m_AvatarPartUnit;
    private AvatarTipDelegate m_AvatarTipDelegate;
    /// <summary>
    /// Reset to -1 on each show; set to 0 when the shown part has at least one saved colour.
    /// </summary>
    private Int32 m_nSelectIndex = -1;

    public override void Awake()
    {
        InitAttr();
        InitButton();
    }

    public override void Dispose()
    {
        m_ColorContainer = null;
        m_Content = null;
        AttributeList buttonList = rootObj.GetComponent<AttributeList>();
        // Clears every button's click list, which removes the handlers InitButton added.
        for (int i = 0; i < buttonList.m_lstUIButton.Count; i++)
        {
            buttonList.m_lstUIButton[i].onClick.Clear();
        }
    }

    private void InitAttr()
    {
        m_ColorContainer = rootTransform.Find("MessageBg/Colors/Grid").gameObject;
        m_Content = rootTransform.Find("MessageBg/MsgContentTxt").GetComponent<UILabel>();

        for (int i = 0; i < m_ColorContainer.transform.childCount; i++)
        {
            var item = m_ColorContainer.transform.GetChild(i);
            CheckAndAddComp<AvatarColorItem>(item.gameObject);
        }
    }

    private void InitButton()
    {
        AttributeList buttonList = rootObj.GetComponent<AttributeList>();
        // The button order in the AttributeList is fixed: index 0 saves, and indexes 1 and 2 both
        // close.
        EventDelegate.Add(buttonList.m_lstUIButton[0].onClick, OnSaveClick);
        EventDelegate.Add(buttonList.m_lstUIButton[1].onClick, OnClose);
        EventDelegate.Add(buttonList.m_lstUIButton[2].onClick, OnClose);
    }

    public void Show(AvatarPartUnit vPartUnit, AvatarTipDelegate vAvatarTipDelegate)
    {
        m_AvatarPartUnit = vPartUnit;
        m_AvatarTipDelegate = vAvatarTipDelegate;
        rootObj.SetActive(true);
        m_nSelectIndex = -1;
        InitColorButton(vPartUnit);
    }

    private void InitColorButton(AvatarPartUnit vPartUnit)
    {
        // A null part, or a part with no config row, leaves the message and swatches from the
        // previous show.
        if (vPartUnit == null)
        {
            return;
        }
        Shark.Tab_PlayerSkinPart vPart = Shark.DataInstance<Shark.Tab_PlayerSkinPart>.Instance.GetDataById(vPartUnit.PartId);
        if (vPart != null)
        {
            string sName = vPart.Name;
            // The message text comes from dictionary entry 8801, filled with the part name.
            m_Content.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{8801}", sName);

            // Saved colour i goes to grid child i. The item's Id stores i, the list index, not a
            // colour id, and the first swatch starts selected. For example, three saved colours
            // show children 0 to 2 with child 0 highlighted, and the loop below hides the rest of
            // the grid.
            for (int i = 0; i < vPartUnit.ColorList.Count; i++)
            {
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarPartColor color = vPartUnit.ColorList[i];
                var item = m_ColorContainer.transform.GetChild(i);
                item.gameObject.SetActive(true);
                AvatarColorItem vItem = ComponetFactory.Inst.GetComponent<AvatarColorItem>(item.gameObject);
                if (vItem != null)
                {
                    UIEventListener.Get(vItem.rootObj).onClick = OnColorClick;
                    vItem.SetColor(color.Color);
                    vItem.Id = i;
                    if (i == 0)
                    {
                        m_nSelectIndex = 0;
                        vItem.SetSelect(true);
                    }
                    else
                    {
                        vItem.SetSelect(false);
                    }
                }
            }
            for (int i = vPartUnit.ColorList.Count; i < m_ColorContainer.transform.childCount; i++)
            {
                m_ColorContainer.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void OnClose()
    {
        rootObj.SetActive(false);
    }

    public void OnSaveClick()
    {
        rootObj.SetActive(false);
        // Saving hides the popup before the callback runs. With no callback, it only hides.
        if (m_AvatarTipDelegate != null)
        {
            m_AvatarTipDelegate(m_AvatarPartUnit, m_nSelectIndex);
        }
    }

    public void OnColorClick(GameObject go)
    {
        // Clears the highlight on every swatch, then highlights the clicked one and keeps its
        // index for OnSaveClick.
        for (int i = 0; i < m_ColorContainer.transform.childCount; i++)
        {
            var item = m_ColorContainer.transform.GetChild(i);
            AvatarColorItem vItem = ComponetFactory.Inst.GetComponent<AvatarColorItem>(item.gameObject);
            if (vItem != null)
            {
                vItem.SetSelect(false);
            }
        }
        AvatarColorItem vColor = ComponetFactory.Inst.GetComponent<AvatarColorItem>(go);
        if (vColor != null)
        {
            m_nSelectIndex = vColor.Id;
            vColor.SetSelect(true);
        }
    }
}

/*
 * Shows a small stone socket. Awake resolves six children by their AttributeList position.
 * InitLittleStone shows a filled stone with its icon and "Lv" level, an empty socket with an add
 * prompt, or a lock for socket 1 below player level 300.
 */
using System.Collections.Generic;
using UnityEngine;

public class LittileStone : ComponentBase
{
    public UISprite m_ItemIcon;
    public GameObject m_Addobj;
    public UIItemCtrl m_ItemCtrl;
    public GameObject m_QualityIcon;
    public GameObject m_LockObj;
    public UILabel m_LevelLabel;

    public override void Awake()
    {
        InitAttrbutes();
    }
    private void InitAttrbutes()
    {
        List<GameObject> list = rootObj.GetComponent<AttributeList>().m_lstGameObj;

        m_ItemIcon = list[0].GetComponent<UISprite>();
        m_Addobj = list[1];
        m_ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(list[2], true, null);
        m_QualityIcon = list[3];
        m_LockObj = list[4];

        m_LevelLabel = list[5].GetComponent<UILabel>();

    }
    public void InitLittleStone(Games.Item.EquipSetStone vStone,int  nIndex)
    {

        // Any positive Id counts as a filled socket.
        if (vStone.Id > 0)
        {
            if (m_Addobj.activeSelf)
            {
                m_Addobj.SetActive(false);
            }
            // The icon and quality frame are switched together, only when the icon is currently
            // hidden.
            if (!m_ItemIcon.gameObject.activeSelf)
            {
                m_ItemIcon.gameObject.SetActive(true);
                m_QualityIcon.SetActive(true);
            }
            // The item control receives a CItem built from the common item row, with a guid of -1.
            Shark.Tab_CommonItem tableData = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(vStone.Id);
            Games.Item.CItem citem = new Games.Item.CItem();
            citem.ItemId = tableData.Id;
            citem.ItemGuid = -1;
            m_ItemCtrl.ChangeItem(citem);
            m_LevelLabel.text = "Lv" + vStone.Level;
        }
        else
        {
            m_LevelLabel.text = string.Empty;
            // The locked case hides the add prompt and returns, leaving the icon and quality frame
            // as they were.
            if (nIndex == 1 && GameManager.gameManager.PlayerDataPool.AttrData.Level < 300)
            {
                m_Addobj.SetActive(false);
                m_LockObj.SetActive(true);
                return;
            }
            // The lock is hidden only when the add prompt is being switched on; if the prompt was
            // already active, the lock keeps its state.
            if (!m_Addobj.activeSelf)
            {
                m_Addobj.SetActive(true);
                m_LockObj.SetActive(false);
            }
            if (m_ItemIcon.gameObject.activeSelf)
            {
                m_ItemIcon.gameObject.SetActive(false);
                m_QualityIcon.SetActive(false);
            }
        }
    }

}

/*
 * Shows one selectable log tag: Init fills the label from attribute list entry 0 and wires entry 1
 * as its button, and a click fires the tag's id and label text as the select-log-tag event and
 * plays a sound.
 */
using System.Collections.Generic;
using UnityEngine;


public class GuildWarehouseSelectTag :ComponentBase
{
    public UILabel m_TagName;
    public GameObject m_Btn;
    private int TagId;

    public void Init(string vTagName,int nTagId)
    {
        List<GameObject> pList = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_TagName = pList[0].GetComponent<UILabel>();
        m_Btn = pList[1];
        m_TagName.text = vTagName;
        TagId = nTagId;
        // Assigning onClick replaces any earlier handler, so calling Init again leaves one
        // listener.
        UIEventListener.Get(m_Btn).onClick = OnClickTag;
    }

    public void OnClickTag(GameObject m_Go)
    {
        CEventManager.Instance.FireEvent<int, string>(EEventType.GuildWarehouse_SelectLogTag, TagId ,m_TagName.text);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }
}

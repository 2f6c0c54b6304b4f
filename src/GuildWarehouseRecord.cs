/*
 * Shows one record line by writing its text into the label at entry 0 of the root's attribute
 * list, keeping its index.
 */
using System.Collections.Generic;
using UnityEngine;


public class GuildWarehouseRecord :ComponentBase
{

    public UILabel Label;
    public int nIndex;

    public void Init(string vRecord,int Index)
    {
        List<GameObject> pList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        Label = pList[0].GetComponent<UILabel>();
        nIndex = Index;
        Label.text = vRecord;
    }
}

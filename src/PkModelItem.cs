/*
 * Represents one choice in a PK-mode list. InitItem binds the item to an index and shows the
 * matching localized name. A click sends a CG_ChangePkModel request with the matching mode ID,
 * then fires SET_PKMODELWINDOW_ACTIVE.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using CG_ChangePkModel = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangePkModel;

public class PkModelItem : ComponentBase
{
    //label
    private UILabel m_PkName;

    private int[] m_PkModelId;
    private string[] m_PkModelName;
    private int m_Index;

    public override void Awake()
    {
        InitAttr();
        InitInspector();
    }
    //初始化数据
    private void InitAttr()
    {
        // The two arrays are parallel: index i pairs m_PkModelId[i] with m_PkModelName[i], so any
        // index passed to InitItem must be 0 to 3.
        m_PkModelId = new int[]{ 0, 13, 14, 15 };
        m_PkModelName = new string[] { StrDictionary.GetClientDictionaryString("#{1669195}", new object[0]), StrDictionary.GetClientDictionaryString("#{1669196}", new object[0]), StrDictionary.GetClientDictionaryString("#{1669197}", new object[0]), StrDictionary.GetClientDictionaryString("#{1669198}", new object[0]) };
    }
    //得到组件对象
    private void InitInspector()
    {
        AttributeList attr = this.GetAttrList();
        List<GameObject> m_LstRes = attr.m_lstGameObj;
        List<UIButton> m_LstButton = attr.m_lstUIButton;
        List<UISprite> m_LstSprite = attr.m_lstSprite;
        List<UILabel> m_LstLabel = attr.m_lstLabel;
        m_PkName = m_LstLabel[0];
    }
    //初始化物体
    public void InitItem(int nIndex)
    {
        // The null check lets InitItem work even before Awake has filled the arrays, and the label
        // is looked up again on every call.
        if (m_PkModelName == null)
            InitAttr();
        InitInspector();
        m_Index = nIndex;
        m_PkName.text = m_PkModelName[nIndex];
    }
    /// <summary>
    /// 点击某个文字
    /// </summary>
    public void ItemBtnOnClick()
    {
      CG_ChangePkModel send =new CG_ChangePkModel();
      // m_Index is whatever the last InitItem call set; before any call it is 0, which sends the
      // first ID.
      send.PkModelId = m_PkModelId[m_Index];
      NetworkSystem.Instance.SendMessage(send);
      CEventManager.Instance.FireEvent(EEventType.SET_PKMODELWINDOW_ACTIVE);
      
    }
}

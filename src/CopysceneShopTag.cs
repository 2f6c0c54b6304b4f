/*
 * A shop tab button. Init binds the label, shows the tab name and stores its id. A click plays a
 * sound and fires OnRefreshShop with that id and the label text. Awake binds nothing, so Init must
 * run before any click.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;
using ixlavo.hotfix;

public class CopysceneShopTag : ComponentBase
{
    private UILabel m_TagName;
    private int TagId;

    private void InitVariables()
    {
        TagId = 0;
    }

    private void InitInspector()
    {
        InitVariables();

        // Get Attribute List
        AttributeList attrList = rootTransform.GetComponent<AttributeList>();

        // GameObject
        List<GameObject> objs = attrList.m_lstGameObj;

        // Label
        List<UILabel> lables = attrList.m_lstLabel;
        // The tab name is set later by Init rather than at bind time.
        m_TagName = lables[0];  //动态加载Tag标签名

        attrList.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickTag));
    }
    public override void Dispose()
    {
        var attrList = rootObj.GetComponent<AttributeList>();
        // One button is wired, and only that one is cleared.
        for (int i = 0; i < 1; i++)
        {
            Utils.RemoveButtonOnClickEnvent(attrList.m_lstUIButton[i]);
        }

        m_TagName = null;
    }

    public override void Awake()
    {
    }

    public void Init(string vTagName, int nTagId)
    {
        // Binding happens here instead of in Awake, so the label exists before its text is set.
        InitInspector();

        m_TagName.text = vTagName;
        // This id is the value passed with OnRefreshShop on every click.
        TagId = nTagId;
    }

    // 点击每个Tag标签
    public void OnClickTag()
    {
        // 播放点击音效
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        // 界面进行切换
        CEventManager.Instance.FireEvent(EEventType.OnRefreshShop, TagId, m_TagName.text);
    }
}

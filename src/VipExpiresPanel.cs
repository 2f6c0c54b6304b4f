/*
 * Fills a scrolling list of text rows for the player's previous VIP level, using a range of client
 * dictionary string IDs from the VIP power table. Awake binds widgets and buttons by list index,
 * builds the list once, and subscribes to a show event so the list is rebuilt later; Dispose drops
 * that subscription. The second button closes, then opens the shop.
 */
using System;
using System.Linq;
using UnityEngine;
using Shark;


public class VipExpiresPanel : ComponentBase
{
    public UIScrollView m_ScrollView;
    public UIGrid m_Grid;
    public GameObject m_LabelObj;
    public UILabel m_MyLabel;
    

    public override void Awake()
    {
        // Slots are read by fixed index, so the list order must be scroll view, grid, row
        // template, header label, then close and shop buttons.
        AttributeList list = GetAttrList();
        m_ScrollView = list.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_Grid = list.m_lstGameObj[1].GetComponent<UIGrid>();
        m_LabelObj = list.m_lstGameObj[2];
        m_MyLabel = list.m_lstGameObj[3].GetComponent<UILabel>();

        list.m_lstUIButton[0].onClick.Clear();
        list.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickClose));

        list.m_lstUIButton[1].onClick.Clear();
        list.m_lstUIButton[1].onClick.Add(new EventDelegate(OnClickBtn));

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.VipExpiresPanel_Show, HandleOnEnable);
    }

    public void HandleOnEnable(string str)
    {
        // The event carries a panel name; only the panel whose root object matches rebuilds.
        if (!IsEqualObjName(str))
        {
            return;
        }
        Init();
    }
    public void Init ()
    {

        //清空 列表
        NGUITools.DestroyChildren(m_Grid.transform);

        m_MyLabel.text = StrDictionary.GetClientDictionaryString("#{590010}");
        Tab_VIPPower tabVipPower = DataInstance<Tab_VIPPower>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.OldVipLvl );

        // The range is inclusive: IDs 100 to 102 yield three rows, looked up as "#{100}" to
        // "#{102}".
        for (int i = tabVipPower.StartStrID; i <= tabVipPower.EndStrID; i++)
        {
            string name  = StrDictionary.GetClientDictionaryString("#{" + i + "}");
            GameObject labelObjTem = NGUITools.AddChild(m_Grid.gameObject, m_LabelObj, true);
            labelObjTem.SetActive(true);
            // "A|B" puts A in the main label and B in "Label2"; extra parts are ignored.
            if (name.Contains("|"))
            {
                string [] str = name.Split('|');
                labelObjTem.GetComponent<UILabel>().text = str[0];
                labelObjTem.transform.Find("Label2").GetComponent<UILabel>().text = str[1];
            }
            else
            {

                labelObjTem.GetComponent<UILabel>().text = name;
                // Label2 is cleared because the template copy may carry text.
                labelObjTem.transform.Find("Label2").GetComponent<UILabel>().text = string.Empty;

            }
           
        }
        // The grid is repositioned after all rows are added, then scrolled back to the start.
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();

    }

    public void OnClickClose()
    {
        UIManager.CloseUI(UIInfo.FirstVipAward);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
    }

    public void OnClickBtn()
    {
        OnClickClose();
        UIManager.ShowUI(UIInfo.ShopPanel,delegate(bool bSync, object[] vParam)
        {
            // Fired in the show callback, after the shop has opened.
            CEventManager.Instance.FireEvent<int>(EEventType.ShopPanel_ChangeShopType, 6);
        });
        GameManager.gameManager.SoundManager.PlaySoundEffect(22001, 1.0f);
    }
    public override void Dispose ()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.VipExpiresPanel_Show, HandleOnEnable);
    }


    
}

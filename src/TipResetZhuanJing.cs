#region

using Games.Item;
using Shark;
using UnityEngine;

#endregion

/// <summary>
/// Confirmation dialog for a specialization reset that uses up item 103053010.
/// </summary>
public class TipResetZhuanJing : ComponentBase
{
    private UILabel m_Ttiel; //二级标题
    private UILabel m_Content;
    private UIItemCtrl m_ItemCtrl; //道具;

    private AttributeList attrilist;


    private void InitInspector()
    {
        attrilist = rootTransform.GetComponent<AttributeList>();
        if (attrilist == null)
        {
            UnityEngine.Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }

        m_Ttiel = attrilist.m_lstLabel[0];
        m_Content = attrilist.m_lstLabel[1];
        m_ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(attrilist.m_lstGameObj[0]);
        m_ItemCtrl.SetQualityEffect(attrilist.m_lstGameObj[1]);
        m_ItemCtrl.SetItemTitle(attrilist.m_lstGameObj[2]);

        var tempBtnList = attrilist.m_lstUIButton;
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(tempBtnList[0], OKBtnOnClick);
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(tempBtnList[1], CloseUIBtnOnClick);
        // The second and third buttons both just close the dialog.
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(tempBtnList[2], CloseUIBtnOnClick);
    }

    public override void Awake()
    {
        InitInspector();
        InitPanel();
    }

    public override void Dispose()
    {
        m_Ttiel = null;
        m_Content = null;
        m_ItemCtrl = null;

        for (var i = 0; i < attrilist.m_lstUIButton.Count; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrilist.m_lstUIButton[i]);
        }
    }

    public void InitPanel()
    {
        m_Ttiel.text = StrDictionary.GetSimpleString(1662500); //标题
        m_Content.text = StrDictionary.GetSimpleString(1662499); //内容

        var item = new CItem();
        item.ItemId = 103053010;
        item.ItemShowGetPath = false; //不显示获取途径
        m_ItemCtrl.ChangeItem(item);
        m_ItemCtrl.m_ShowGetPath = false;
        m_ItemCtrl.SetShowGetWay(false);

        var NumNow = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103053010); //拥有数
        // Shows owned/required as "n/1"; OK does not check that count here and leaves that to
        // ResetZhuaning.
        m_ItemCtrl.SetCountLabel(NumNow + "/1");
    }

    public void OKBtnOnClick() //确认
    {
        // The reset request is sent before the dialog closes; it closes whatever the outcome.
        GameManager.gameManager.PlayerDataPool.XingHunData.ResetZhuaning();
        CloseUIBtnOnClick();
    }


    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(440, true, false, null);
    }
}

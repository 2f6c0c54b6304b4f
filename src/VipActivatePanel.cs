/*
 * Lists the perks of the player's current VIP level. Init reads the level's dictionary string
 * range from Tab_VIPPower and adds one label row per string. A '|' in a string splits it between
 * the main label and Label2. Init runs on Awake and on every ET_UIShown event, and both buttons
 * close the panel.
 */
using Shark;
using System;
using UnityEngine;

public class VipActivatePanel : ComponentBase
{
    public UIScrollView m_ScrollView;
    public UIGrid m_Grid;
    public GameObject m_LabelObj;
    public UILabel m_VipLvl;

    public override void Awake()
    {
        AttributeList attrList = GetAttrList();
        m_ScrollView = attrList.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_Grid = attrList.m_lstGameObj[1].GetComponent<UIGrid>();
        m_LabelObj = attrList.m_lstGameObj[2];
        m_VipLvl = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        // Each click list is cleared before the close handler is added, so handlers set elsewhere
        // on these buttons are replaced.
        attrList.m_lstUIButton[0].onClick.Clear();
        attrList.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickClose));
        attrList.m_lstUIButton[1].onClick.Clear();
        attrList.m_lstUIButton[1].onClick.Add(new EventDelegate(OnClickClose));
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UIShown, HandleOnEnable);
    }

    public void HandleOnEnable(string str)
    {
        // The name is not checked, so any UI shown event rebuilds this list.
        Init();
    }

    public void Init()
    {
        NGUITools.DestroyChildren(m_Grid.transform);
        m_VipLvl.text = GameManager.gameManager.PlayerDataPool.VipLvl.ToString();
        Tab_VIPPower dataById = DataInstance<Tab_VIPPower>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.VipLvl);
        // The range is inclusive, so StartStrID equal to EndStrID gives one row.
        for (int i = dataById.StartStrID; i <= dataById.EndStrID; i++)
        {
            string clientDictionaryString = StrDictionary.GetClientDictionaryString("#{" + i + "}");
            GameObject gameObject = NGUITools.AddChild(m_Grid.gameObject, m_LabelObj);
            gameObject.SetActive(true);
            if (clientDictionaryString.Contains("|"))
            {
                // Only the first two parts are used. Text after a second '|' is dropped.
                string[] array = clientDictionaryString.Split(new char[]
                {
                    '|'
                });
                gameObject.GetComponent<UILabel>().text = array[0];
                gameObject.transform.Find("Label2").GetComponent<UILabel>().text = array[1];
            }
            else
            {
                gameObject.GetComponent<UILabel>().text = clientDictionaryString;
                gameObject.transform.Find("Label2").GetComponent<UILabel>().text = string.Empty;
            }
        }
        m_Grid.Reposition();
        // After the rows change, the scroll view is reset to its start position.
        m_ScrollView.ResetPosition();
    }

    public void OnClickClose()
    {
        UIManager.CloseUI(UIInfo.VipActivatePanel);
        GameManager.gameManager.SoundManager.PlaySoundEffect(Shark.EUISoundDefine.MenuClose);
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UIShown, HandleOnEnable);
    }
}

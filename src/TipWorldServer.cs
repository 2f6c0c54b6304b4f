/*
 * Shows a small tooltip for one world server entry. Awake binds the background and five labels
 * from the AttributeList. InitPanel fills the labels and places the panel beside a given point.
 * Update checks each frame for a fresh touch outside the background and closes the panel when it
 * finds one. InitPanel must run after Awake, because it writes to the labels that Awake looks up.
 */
using System.Collections.Generic;
using UnityEngine;

public class TipWorldServer : ComponentBase
{
    public GameObject m_BgIcon;
    public UILabel m_ServerName;
    public UILabel m_GuildName;
    public UILabel m_PlayName;
    public UILabel m_FanRongDu;
    public UILabel m_RankNum;

    private Shark.GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo m_Data;

    public override void Awake()
    {
        InitAttrbutes();
    }

    public override void Update()
    {
        CheckToClose();
    }

    //vPos 缩放后的对应坐标，bIsRight 是否在右侧
    public void InitPanel(Vector3 vPos,bool bIsRight, Shark.GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo vInfo)
    {
        m_Data = vInfo;
        m_ServerName.text = vInfo.ServerName;
        m_GuildName.text = vInfo.TopGuildName;
        m_PlayName.text = vInfo.TopPlayerName;
        m_FanRongDu.text = vInfo.FanRongPoint.ToString();
        // RankNum is zero-based here, so a server with RankNum 0 shows "1".
        m_RankNum.text = (vInfo.RankNum+1).ToString();
        UpdateSize(vPos, bIsRight);
    }

    private void InitAttrbutes()
    {
        // The AttributeList order is fixed: index 0 is the background and 1 to 5 are the labels.
        // Awake overwrites anything assigned to these public fields in the editor.
        List<GameObject> allAttribute = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_BgIcon = allAttribute[0];
        m_ServerName = allAttribute[1].GetComponent<UILabel>();
        m_GuildName = allAttribute[2].GetComponent<UILabel>();
        m_PlayName = allAttribute[3].GetComponent<UILabel>();
        m_FanRongDu = allAttribute[4].GetComponent<UILabel>();
        m_RankNum = allAttribute[5].GetComponent<UILabel>();
    }

    private void UpdateSize(Vector3 vPos, bool bIsRight)
    {
        float width = m_BgIcon.GetComponent<UISprite>().width;
        float height = m_BgIcon.GetComponent<UISprite>().height;
        // Shifts the position by half the background width so the panel's edge, not its middle,
        // sits at vPos. With width 300 and bIsRight, x moves 150 to the right.
        if (bIsRight)
            vPos.x += width / 2;
        else
            vPos.x -= width / 2;

        UIRoot UiRoot = UIRoot.list[0];
        if ( UiRoot == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        // Halving manualHeight gives the distance from the center to the bottom edge. Example:
        // manualHeight 720 gives 360. With height 200 and vPos.y -300, -300 + 360 = 60 is below
        // 200, so y becomes -160.
        float manualHeight = UiRoot.manualHeight / 2;
        if (vPos.y + manualHeight < height)
        {
            vPos.y =  height - manualHeight;
        }

        rootTransform.localPosition = vPos;
    }

    public void CheckToClose()
    {
        if (Input.touchCount > 0)
        {
            // ret stays true only if each touch is in the Began or Canceled phase and none of them
            // hits the background. Any Ended, Moved or Stationary touch, or a hit on m_BgIcon,
            // keeps the panel open. With no touches nothing is checked.
            bool ret = true;
            for (int i = 0; i < Input.touchCount; ++i)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Ended)
                {
                    ret = false;
                    break;
                }
                if (touch.phase == TouchPhase.Moved)
                {
                    ret = false;
                    break;
                }
                if(touch.phase == TouchPhase.Stationary)
                {
                    ret = false;
                    break;
                }

                RaycastHit[] hitArray = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
                foreach ( RaycastHit tmpHit in hitArray)
                {
                    GameObject clickObj = tmpHit.collider.gameObject;
                    if (clickObj == m_BgIcon)
                    {
                        ret = false;
                        break;
                    }
                }

                if (ret == false)
                    break;
            }
            if (ret == true)
            {
                // Closes the UI registered under EUIID.S_TipEquip.
                ClosePopEquipUI();
            } 
        }
    }

    public void ClosePopEquipUI()
    {
        UIManager.CloseUI((int)EUIID.S_TipEquip);
    }
}

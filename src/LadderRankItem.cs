/*
 * Fills one leaderboard row from a ladder player entry and requests that player's details when the
 * row is clicked. Awake binds fifteen widgets by slot and attaches the click handler. InitItem
 * then styles and fills the row for a zero-based position and keeps the entry and season for the
 * click. Positions 0 to 2 get a medal sprite, a badge and gold outlined text. Later positions show
 * a plain number on a striped background, or a blue highlight when the entry is the local player.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.Item;
using ixlavo.hotfix;

public class LadderRankItem : ComponentBase
{
    private UILabel m_RankNum;
    private UISprite m_RankNumIcon;
    private UILabel m_NameLabel;
    private UILabel m_VipLvl;
    private UILabel m_MenPai;
    private UILabel m_CombatPower;
    private UILabel m_PlatformName;
    private UILabel m_ServerName;
    private UILabel m_LadderScore;

    private GameObject m_BgIcon1;
    private GameObject m_BgIcon2;
    private GameObject m_BgIcon3;

    private GameObject m_Num1Icon;
    private GameObject m_Num2Icon;
    private GameObject m_Num3Icon;

    /// <summary>
    /// Season passed to InitItem; ItemBtnOnClick forwards it with the request.
    /// </summary>
    private int m_SelectSeason;
    private GC_DispatchEventList.GC_SearchFriend_Ret.LadderPlayerUnit m_Data;
    /// <summary>
    /// Medal sprite names, indexed by positions 0 to 2.
    /// </summary>
    private string[] m_NumIcons;
    public override void Awake()
    {
        this.InitInspector();
    }
    public override void Dispose()
    {
        // The button is reached through AttributeList again, since no field keeps a reference to
        // it.
        this.rootObj.GetComponent<AttributeList>().m_lstUIButton[0].onClick.Clear();
        this.m_RankNum = null;
        this.m_RankNumIcon = null;
        this.m_NameLabel = null;
        this.m_VipLvl = null;
        this.m_MenPai = null;
        this.m_CombatPower = null;
        this.m_PlatformName = null;
        this.m_ServerName = null;
        this.m_LadderScore = null;
        this.m_BgIcon1 = null;
        this.m_BgIcon2 = null;
        this.m_BgIcon3 = null;
        this.m_Num1Icon = null;
        this.m_Num2Icon = null;
        this.m_Num3Icon = null;
    }

    private void InitInspector()
    {
        this.m_NumIcons = new string[]{ "paiming_01","paiming_02","paiming_03" };
        AttributeList componentInChildren = this.rootObj.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = componentInChildren.m_lstGameObj;
        // Slots are read by position from the prefab's AttributeList: 0 to 8 are the labels and
        // the rank sprite, 9 to 11 the backgrounds, and 12 to 14 the badges.
        this.m_RankNum = lstGameObj[0].GetComponent<UILabel>();
        this.m_RankNumIcon = lstGameObj[1].GetComponent<UISprite>();
        this.m_NameLabel = lstGameObj[2].GetComponent<UILabel>();
        this.m_VipLvl = lstGameObj[3].GetComponent<UILabel>();
        this.m_MenPai = lstGameObj[4].GetComponent<UILabel>();
        this.m_CombatPower = lstGameObj[5].GetComponent<UILabel>();
        this.m_PlatformName = lstGameObj[6].GetComponent<UILabel>();
        this.m_ServerName = lstGameObj[7].GetComponent<UILabel>();
        this.m_LadderScore = lstGameObj[8].GetComponent<UILabel>();
        this.m_BgIcon1 = lstGameObj[9];
        this.m_BgIcon2 = lstGameObj[10];
        this.m_BgIcon3 = lstGameObj[11];
        this.m_Num1Icon = lstGameObj[12];
        this.m_Num2Icon = lstGameObj[13];
        this.m_Num3Icon = lstGameObj[14];
        // Only the first UIButton in the list is used as the row's click target.
        componentInChildren.m_lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.ItemBtnOnClick)));
    }
    public void InitItem(GC_DispatchEventList.GC_SearchFriend_Ret.LadderPlayerUnit vData, int nIndex, int nSelectSeason)
    {
        this.m_Data = vData;
        this.m_SelectSeason = nSelectSeason;
        // Every background and badge is hidden first, because a row bound again would otherwise
        // keep the one set by an earlier InitItem call.
        this.m_BgIcon1.SetActive(false);
        this.m_BgIcon2.SetActive(false);
        this.m_BgIcon3.SetActive(false);
        this.m_Num1Icon.SetActive(false);
        this.m_Num2Icon.SetActive(false);
        this.m_Num3Icon.SetActive(false);

        // Without a VIP tag, the name sits at local x -260 instead of -240.
        if (vData.VipLvl > 0)
        {
            this.m_NameLabel.transform.localPosition = new Vector3(-240, 0, 0);
            this.m_VipLvl.gameObject.SetActive(true);
            this.m_VipLvl.text = "V" + vData.VipLvl;
        }
        else
        {
            this.m_NameLabel.transform.localPosition = new Vector3(-260, 0, 0);
            this.m_VipLvl.gameObject.SetActive(false);
        }

        // Positions 0 to 2 are the top three. Each effect and colour property is set in both
        // branches, so a row rebound from a top position to a lower one, or back again, carries no
        // leftover style.
        if (nIndex <= 2)
        {
            this.m_RankNum.text = string.Empty;
            // m_NumIcons has three entries, one for each position this branch accepts.
            this.m_RankNumIcon.spriteName = this.m_NumIcons[nIndex];
            this.m_RankNumIcon.gameObject.SetActive(true);
            
            this.m_NameLabel.effectStyle = UILabel.Effect.Outline8;
            this.m_MenPai.effectStyle = UILabel.Effect.Outline8;
            this.m_CombatPower.effectStyle = UILabel.Effect.Outline8;
            this.m_PlatformName.effectStyle = UILabel.Effect.Outline8;
            this.m_LadderScore.effectStyle = UILabel.Effect.Outline8;
            this.m_ServerName.effectStyle = UILabel.Effect.Outline8;

            this.m_NameLabel.effectColor = Utils.GetColorByString("181818");
            this.m_NameLabel.gradientTop = Utils.GetColorByString("FFFDE1");
            this.m_NameLabel.gradientBottom = Utils.GetColorByString("B88D00");
            this.m_NameLabel.color = Utils.GetColorByString("FFFFFF");

            this.m_MenPai.effectColor = Utils.GetColorByString("181818");
            this.m_MenPai.gradientTop = Utils.GetColorByString("FFFDE1");
            this.m_MenPai.gradientBottom = Utils.GetColorByString("B88D00");
            this.m_MenPai.color = Utils.GetColorByString("FFFFFF");

            this.m_CombatPower.effectColor = Utils.GetColorByString("181818");
            this.m_CombatPower.gradientTop = Utils.GetColorByString("FFFDE1");
            this.m_CombatPower.gradientBottom = Utils.GetColorByString("B88D00");
            this.m_CombatPower.color = Utils.GetColorByString("FFFFFF");

            this.m_PlatformName.effectColor = Utils.GetColorByString("181818");
            this.m_PlatformName.gradientTop = Utils.GetColorByString("FFFDE1");
            this.m_PlatformName.gradientBottom = Utils.GetColorByString("B88D00");
            this.m_PlatformName.color = Utils.GetColorByString("FFFFFF");

            this.m_LadderScore.effectColor = Utils.GetColorByString("181818");
            this.m_LadderScore.gradientTop = Utils.GetColorByString("FFFDE1");
            this.m_LadderScore.gradientBottom = Utils.GetColorByString("B88D00");
            this.m_LadderScore.color = Utils.GetColorByString("FFFFFF");

            this.m_ServerName.effectColor = Utils.GetColorByString("181818");
            this.m_ServerName.gradientTop = Utils.GetColorByString("FFFDE1");
            this.m_ServerName.gradientBottom = Utils.GetColorByString("B88D00");
            this.m_ServerName.color = Utils.GetColorByString("FFFFFF");

            switch (nIndex)
            {
                case 0:
                    this.m_Num1Icon.SetActive(true);
                    break;
                case 1:
                    this.m_Num2Icon.SetActive(true);
                    break;
                case 2:
                    this.m_Num3Icon.SetActive(true);
                    break;
            }
        }
        else
        {
            // Positions are zero-based, so position 4 shows rank 5.
            this.m_RankNum.text = (nIndex + 1).ToString();
            this.m_RankNumIcon.gameObject.SetActive(false);

            this.m_NameLabel.effectStyle = UILabel.Effect.None;
            this.m_MenPai.effectStyle = UILabel.Effect.None;
            this.m_CombatPower.effectStyle = UILabel.Effect.None;
            this.m_PlatformName.effectStyle = UILabel.Effect.None;
            this.m_LadderScore.effectStyle = UILabel.Effect.None;
            this.m_ServerName.effectStyle = UILabel.Effect.None;

            this.m_NameLabel.effectColor = Utils.GetColorByString("FFFFFF");
            this.m_NameLabel.gradientTop = Utils.GetColorByString("FFFFFF");
            this.m_NameLabel.gradientBottom = Utils.GetColorByString("FFFFFF");
            this.m_NameLabel.color = Utils.GetColorByString("1c2832");

            this.m_MenPai.effectColor = Utils.GetColorByString("FFFFFF");
            this.m_MenPai.gradientTop = Utils.GetColorByString("FFFFFF");
            this.m_MenPai.gradientBottom = Utils.GetColorByString("FFFFFF");
            this.m_MenPai.color = Utils.GetColorByString("1c2832");

            this.m_CombatPower.effectColor = Utils.GetColorByString("FFFFFF");
            this.m_CombatPower.gradientTop = Utils.GetColorByString("FFFFFF");
            this.m_CombatPower.gradientBottom = Utils.GetColorByString("FFFFFF");
            this.m_CombatPower.color = Utils.GetColorByString("1c2832");

            this.m_PlatformName.effectColor = Utils.GetColorByString("FFFFFF");
            this.m_PlatformName.gradientTop = Utils.GetColorByString("FFFFFF");
            this.m_PlatformName.gradientBottom = Utils.GetColorByString("FFFFFF");
            this.m_PlatformName.color = Utils.GetColorByString("1c2832");

            this.m_LadderScore.effectColor = Utils.GetColorByString("FFFFFF");
            this.m_LadderScore.gradientTop = Utils.GetColorByString("FFFFFF");
            this.m_LadderScore.gradientBottom = Utils.GetColorByString("FFFFFF");
            this.m_LadderScore.color = Utils.GetColorByString("1c2832");

            this.m_ServerName.effectColor = Utils.GetColorByString("FFFFFF");
            this.m_ServerName.gradientTop = Utils.GetColorByString("FFFFFF");
            this.m_ServerName.gradientBottom = Utils.GetColorByString("FFFFFF");
            this.m_ServerName.color = Utils.GetColorByString("1c2832");

            // The local player's highlight is applied only outside the top three. In the top
            // three, that row is styled like the others.
            if (this.m_Data.CharGuid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
            {
                this.m_BgIcon3.SetActive(true);

                
                    // These colours replace the 1c2832 set just above, so this block must stay
                    // after the default styling.
                    this.m_NameLabel.color = Utils.GetColorByString("1851a6");
                    this.m_MenPai.color = Utils.GetColorByString("1851a6");
                    this.m_CombatPower.color = Utils.GetColorByString("1851a6");
                    this.m_PlatformName.color = Utils.GetColorByString("1851a6");
                    this.m_LadderScore.color = Utils.GetColorByString("1851a6");
                    this.m_ServerName.color = Utils.GetColorByString("1851a6");
                
            }
            else
            {
                // Other rows alternate backgrounds: even positions such as 4 get m_BgIcon1, and
                // odd ones such as 5 get m_BgIcon2.
                if (nIndex % 2 == 0)
                {
                    this.m_BgIcon1.SetActive(true);
                }
                else
                {
                    this.m_BgIcon2.SetActive(true);
                }
            }
            
        }

        this.m_NameLabel.text = m_Data.CharName;
        // MenpaiExtra keys the job table. When no row is found, the sect label keeps its previous
        // text.
        Tab_ChangeJobBase dataById = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(m_Data.MenpaiExtra);
        if (dataById != null)
        {
            this.m_MenPai.text = dataById.MenPaiName;
        }
        this.m_CombatPower.text = m_Data.FightScore.ToString();
        this.m_PlatformName.text = m_Data.PlatformName;
        this.m_LadderScore.text = m_Data.LadderScore.ToString();
        this.m_ServerName.text = m_Data.ServerName;
    }
    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);

        // Request type 6 carries the entry's guid and the season stored by InitItem.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData cG_LadderData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData();
        cG_LadderData.LadderType = 6;
        cG_LadderData.TargetGuid = this.m_Data.CharGuid;
        cG_LadderData.SeasonId = this.m_SelectSeason;
        NetworkSystem.Instance.SendMessage(cG_LadderData);
    }
}

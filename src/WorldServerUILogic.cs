/*
 * Fills the world server ranking page. It copies the server list from the player data pool and
 * sorts the world ids to choose an icon for each server. It then takes the player's own server out
 * of the list to show in a separate item, and fills the remaining slots under the list root in the
 * order received. It also decodes the next match time from the player's own entry and wires the
 * page buttons, which play a sound and send requests to travel to a boss scene or to go back.
 * InitIspector must run before the list is built, because the list code uses the icon array and
 * the two own-server items it sets up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Shark;

public class WorldServerUILogic : ComponentBase
{
    //我在排行榜第几名，如果是地1-3名，那么该item显示，否则隐藏。
    OtherWorldItem m_MyRankItem;
    GameObject m_MyRankItemGo;
    //我在排行外，那么该item显示
    OtherWorldItem m_MyNoRankItem;
    GameObject m_MyNoRankItemGo;
    //下面已排序的worldserver列表的原始父物体。
    GameObject m_WorldServerRoot;
    //下场紫金城pvp活动开始的时间。
    UILabel m_NextMatchTime;
    //新，与角色相同，取几位世界号，排序，算出目前有几位数世界号，并且排序，新建世界id-》显示ID数组对应
    private List<int> m_ServerIdList;
    //后台给定世界id-》相应原型icon映射表，需要读表，换未知数量的表了，很蛋疼，先硬编码着。老的直接就没用了。
    private string[] m_ServerIcons;

    public void InitIspector()
    {
        // Icons are picked by position in the sorted world-id list; past the ninth server they
        // start again from the first. An unlisted id of 9 or higher runs past the end of this array.
        m_ServerIcons = new string[] { "WorldServer_00", 
                                       "WorldServer_01",
                                       "WorldServer_02",
                                       "WorldServer_03",
                                       "WorldServer_04",
                                       "WorldServer_05",
                                       "WorldServer_06",
                                       "WorldServer_07",
                                       "WorldServer_08", };
        List<GameObject> gameObjs = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        List<UIButton> gameUIButtons = rootTransform.GetComponent<AttributeList>().m_lstUIButton;
        // Both own-server items are children of button 3: child 0 for a top-three rank and child 1
        // for any other rank.
        m_MyRankItemGo = gameUIButtons[3].transform.GetChild(0).gameObject;
        m_MyRankItem = CheckAndAddComp<OtherWorldItem>(m_MyRankItemGo);
        m_MyNoRankItemGo = gameUIButtons[3].transform.GetChild(1).gameObject;
        m_MyNoRankItem = CheckAndAddComp<OtherWorldItem>(m_MyNoRankItemGo);
        m_WorldServerRoot = gameObjs[2];
        m_NextMatchTime = gameObjs[3].GetComponent<UILabel>();

        //返回道按钮点击
        gameUIButtons[0].onClick.Add(new EventDelegate(DaoBtnOnClick));
        //返回按钮点击
        gameUIButtons[1].onClick.Add(new EventDelegate(GoBackBtnOnClick));
        //帮助按钮点击
        gameUIButtons[2].onClick.Add(new EventDelegate(HelpBtnOnClick));
        //给11-3绑定点击，11-3 我的原服 在11-3内了，不知为啥直接绑定不上。
        gameUIButtons[3].onClick.Add(new EventDelegate(m_MyNoRankItem.ItemBtnOnClick));

        //给列表中世界服务器绑定OtherWold组件
        int childCount = rootTransform.Find("Center/ServerList").childCount;
        for (int i = 0; i < childCount; i++)
        {
            GameObject curObj = rootTransform.Find("Center/ServerList/" + i).gameObject;
            CheckAndAddComp<OtherWorldItem>(curObj);
        }
    }

    public override void Awake()
    {
        InitIspector();
        // The id list is filled only by InitWorldServerList, so GetServerIcon relies on that call
        // having run.
        m_ServerIdList = new List<int>();
        InitWorldServerList();
    }

    private void InitWorldServerList()
    {
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo> tmplist = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo>();
        // Works on a new list, so removing the player's own entry below leaves the pool's list
        // unchanged.
        tmplist.AddRange(GameManager.gameManager.PlayerDataPool.OtherWorldData.WorldServerList);

        //因为如果myrankitem显示之后，进行了排序就会现实有问题，提出来我自己
        if (tmplist.Count == 0)
        {
            InitNullData();
            Debug.LogError("数据有问题");
            return;
        }
        //获取到服务器id列表后排序。
        for (int listIndex = 0; listIndex < tmplist.Count; listIndex++)
        {
            m_ServerIdList.Add(tmplist[listIndex].WorldId);
        }
        //可以跨服的列表排序，我就不显示名次了客户端，先确定是否原服，原服第几名，显示在我的服务器第几名上
        m_ServerIdList.Sort((int left, int right)=>{ return (left - right); });//左 - 右 升序，这样就升序了，反过来是降序

        // Must come after the sort and before the slot loop. It removes the own server from
        // tmplist, so the slots show only the other servers.
        CheckMySelf(tmplist);

        for (int wIdx = 0; wIdx < m_WorldServerRoot.transform.childCount; wIdx++)
        {
            //挂OtherWorldItem组件
            OtherWorldItem curWorldItem = CheckAndAddComp<OtherWorldItem>(
                m_WorldServerRoot.transform.GetChild(wIdx).gameObject);

            //如果有数据，处理 数据、icon都处理，不然置空默认
            if (wIdx < tmplist.Count)
            {
                // Slots past the end of the list get null data and an icon chosen by passing the
                // slot index to GetServerIcon.
                curWorldItem.IniteItem(tmplist[wIdx], GetServerIcon(tmplist[wIdx].WorldId));
            }
            else
            {
                curWorldItem.IniteItem(null, GetServerIcon(wIdx));
            }
        }
    }

    private void InitNullData()
    {
        for (int wIdx = 0; wIdx < m_WorldServerRoot.transform.childCount; wIdx++)
        {
            //挂OtherWorldItem组件
            CheckAndAddComp<OtherWorldItem>(
                m_WorldServerRoot.transform.GetChild(wIdx).gameObject)
                .IniteItem(null, m_ServerIcons[wIdx]);
        }
        //用最后一个填充我的服务器和原服
        m_MyRankItem.IniteItem(null, m_ServerIcons[m_ServerIcons.Length-1]);
        m_MyNoRankItem.IniteItem(null, m_ServerIcons[m_ServerIcons.Length-1]);
    }

    //行为与需求有点不太像，改了台前幕后。有则根据列表返回，没有则new一个数字 
    private string GetServerIcon(int nId)
    {
        // A known id maps to its place in the ascending id order. For ids {3,7,12}, id 12 gets
        // "WorldServer_02"; the tenth id gets "WorldServer_00" again. An unknown id is used
        // directly as the array index.
        if (m_ServerIdList.Contains(nId))
        {
            for (int i = 0; i < m_ServerIdList.Count;i++ )
            {
                if (m_ServerIdList[i] == nId)
                {
                    return m_ServerIcons[i % m_ServerIcons.Length];
                }
            }
            return string.Empty;
        }
        else 
        {
            return m_ServerIcons[nId];
        }
    }

    private void CheckMySelf(List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo> vList)
    {
        // If no entry matches the configured internal server ip, myWorldId stays 0 and the first
        // entry is treated as the player's own server.
        int myWorldId = 0;
        for (int len = 0; len < vList.Count; len++)
        {
            if (vList[len].InternalIp == GameManager.gameManager.ServerCfg.InternalServerIp)
            {
                    myWorldId = len;
                    break;
            }
        }

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo mSelf = vList[myWorldId];
        vList.RemoveAt(myWorldId);

        // RankNum is zero-based, so values 0 to 2 are the top three and go to the ranked item.
        if (mSelf.RankNum < 3)
        {
            m_MyRankItem.rootObj.SetActive(true);
            m_MyNoRankItem.rootObj.SetActive(false);
            m_MyRankItem.IniteItem(mSelf, GetServerIcon(mSelf.WorldId));
        }
        else
        {
            m_MyRankItem.rootObj.SetActive(false);
            m_MyNoRankItem.rootObj.SetActive(true);
            m_MyNoRankItem.IniteItem(mSelf, GetServerIcon(mSelf.WorldId));
        }

        if (mSelf.NextMatchTime > 0)
        {
            //这块还是写的挺丑
            int year = mSelf.NextMatchTime / 1000000;
            int month = mSelf.NextMatchTime % 1000000 / 10000;
            int day = mSelf.NextMatchTime % 10000 / 100;
            int hourse = mSelf.NextMatchTime % 100;

            string foramtTimes = string.Empty;

            // Each value below 10 gets a leading zero, so every field shows at least two digits.
            foramtTimes += year > 9 ? year.ToString() : "0" + year;
            foramtTimes += StrDictionary.GetSimpleString(1662041);
            foramtTimes += month > 9 ? month.ToString() : "0" + month;
            foramtTimes += "日 ";
            foramtTimes += day > 9 ? day.ToString() : "0" + day;
            foramtTimes += ":";
            foramtTimes += hourse > 9 ? hourse.ToString() : "0" + hourse;
            m_NextMatchTime.text = foramtTimes;
        }
        else
        {
            //如果你这里报错了，说明上下结构都没问题，而且已经兼容了《世界列表为0》的情况
            Debug.LogError("这种情况就是配错了");
        }
    }

    #region 按钮响应
    //点击返回按钮，向逻辑层发送请求
    public void DaoBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        //发送消失所有单人副本特效消息，在紫禁城内无法播放喝药动作
        CEventManager.Instance.FireEvent(EEventType.EPEEE_HPMPINTERVALSTATUI);

        //等级达到371级才可以开启玩法
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 371)
        {
            MessageTipManager.ShowTips(1135);
            return;
        }

        // Already being in the other world stops the request. Tip 99112 is shown in an
        // Arena_Simple scene and tip 46318 elsewhere.
        if ( ixlavo.hotfix.Utils.IsInOtherWorld() == true )
        {
            if ( GameManager.gameManager.RunningScene == (int)ESceneType.Arena_Simple)
            {
                MessageTipManager.ShowTips(99112);
            }
            else
            {
                MessageTipManager.ShowTips(46318);
            }
            return;
        }

        //服务器说跨服没有场景是小跨服，我这里就不判断了，让服务器自己判断 

        Tab_WorldBoss bossInfo = DataInstance<Tab_WorldBoss>.Instance.GetDataById(899);
        if (bossInfo == null)
        {
            return;
        }

        int curSceneClassId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;

        // When the player is outside the boss scene or inside a scene instance, a current scene
        // class of Type 2 blocks the trip with tip 10204.
        if (bossInfo.SceneID != curSceneClassId || GameManager.gameManager.PlayerDataPool.CurSceneInstId > 0)
        {
            if (DataInstance<Tab_SceneClass>.Instance.GetDataById(curSceneClassId).Type == 2 )
            {
                MessageTipManager.ShowTips(10204);
                return;
            }
        }

        // Type 0 and BossId 899 are the same values that LeaveTeamAndGoCopyScene sends.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_GoToWanMoDao msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_GoToWanMoDao();
        msg.Type = 0;
        msg.BossId = 899;
        NetworkSystem.Instance.SendMessage(msg);
    }

    public void LeaveTeamAndGoCopyScene()
    {
        //自己离开队伍之后会通知客户端离开 每日副本活动（WuDao/DailyCopy）
        GameManager.gameManager.TeamManager.RequestQuitTeam(Singleton<ObjManager>.Instance.MainPlayer.GUID);

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_GoToWanMoDao msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_GoToWanMoDao();
        msg.Type = 0;
        msg.BossId = 899;
        NetworkSystem.Instance.SendMessage(msg);
    }

    //这个有开头判断了，可以大胆调用，现在他自己玩自己的
    public void GoBackBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // The end message is sent only when CanGoBack returns true; otherwise the click only plays
        // the sound.
        if (ixlavo.hotfix.Utils.CanGoBack() == true)
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();

            NetworkSystem.Instance.SendMessage(msg);
        }
    }

    public void ServerBtnOnClick(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    public void HelpBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        string str = StrDictionary.GetClientDictionaryString("#{99110}");
        // Dictionary string 99111 goes as the first argument and 99110 as the second, with
        // left-aligned text.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{99111}"), str, NGUIText.Alignment.Left);
    }
    #endregion

    public override void Dispose()
    {
        // Base disposal runs first. The buttons are then read again from the AttributeList, so
        // every button in that list has its click handlers removed, including those added in
        // InitIspector.
        base.Dispose();
        m_MyRankItem = null;
        m_MyRankItemGo = null;
        m_MyNoRankItem = null;
        m_MyNoRankItemGo = null;
        m_WorldServerRoot = null;
        m_NextMatchTime = null;

        List<UIButton> gameUIButtons = rootTransform.GetComponent<AttributeList>().m_lstUIButton;
        for (int i = 0; i < gameUIButtons.Count; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(gameUIButtons[i]);
        }
    }
}

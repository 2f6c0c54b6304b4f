/*
 * Turns a server system-broadcast message into a chat system message. Execute builds a list of
 * template arguments and an optional list of link data, then hands both to the chat manager. The
 * list starts with the user name when one is sent. Each system type then adds to it, and get-item,
 * use-item and function-shout replace it with lists from FormatGetItemMsg and
 * FunctionShoutGetParam, which put the name first themselves. Links come from the user guid, the
 * message's own urls, and a fixed link for some types. SoaringDesc can return without posting, and
 * UseAssistant posts through a separate chat method.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;
class GC_SystemBroadcastMsgHandler
{
    /// <summary>
    /// Builds the arguments for item broadcasts: the user name, then values picked from paramsList
    /// by item source. paramsList[0] is the source, [1] an index into ItemQualityColor, and [2] the
    /// item name, which is bracketed and colored. With fewer than three params the list holds only
    /// the name. Example: ESourceMail with five params whose [4] is "1" gives the name, the colored
    /// item, then the #{35042} string.
    /// </summary>
    public static List<string> FormatGetItemMsg(string userName, List<string> paramsList)
    {
        List<string> items = new List<string>();
        items.Add(userName);
        if (paramsList.Count < 3)
        {
            return items;
        }
        Shark.EItemSource source = (Shark.EItemSource)int.Parse(paramsList[0]);
        int quality = int.Parse(paramsList[1]);
        string colorItemName = ChatTool.SetTextColor(ColorManager.ItemQualityColor[quality],"[" + paramsList[2] + "]");
        //for item broadcast

        int activeType = -1;
        switch (source)
        {
            // Battle sources read [3], [4] and [5], so they expect at least six params; the count
            // check above guarantees only three.
            case Shark.EItemSource.ESourceBattle:
				items.Add(paramsList[4]);
				items.Add(paramsList[5]);
				items.Add(paramsList[3]);
				items.Add(colorItemName);
                break;
            case Shark.EItemSource.ESourceMail:
                items.Add(colorItemName);
                // activeType stays -1 when no fifth param is sent, so neither suffix string is
                // added.
                if (paramsList.Count > 4)
                {
                    activeType = int.Parse(paramsList[4]);
                }
                if (activeType == 1)
                {
                    items.Add(StrDictionary.GetClientDictionaryString("#{35042}"));
                }
                else if (activeType == 2)
                {
                    items.Add(StrDictionary.GetClientDictionaryString("#{35041}"));
                }
                break;
            // Festival sources read [5] and [3], so they also expect six params.
            case Shark.EItemSource.ESourceGainFestival://节日副本获取
				items.Add(colorItemName);
				items.Add(paramsList[5]);
				items.Add(paramsList[3]);
                break;
            case Shark.EItemSource.ESource_Bounty_Box://悬赏
				items.Add(colorItemName);
				break;
            // Auction uses the same optional suffix rule as mail.
            case Shark.EItemSource.ESourceAuction:
                items.Add(colorItemName);
                if (paramsList.Count > 4)
                {
                    activeType = int.Parse(paramsList[4]);
                }
                if (activeType == 1)
                {
                    items.Add(StrDictionary.GetClientDictionaryString("#{35042}"));
                }
                else if (activeType == 2)
                {
                    items.Add(StrDictionary.GetClientDictionaryString("#{35041}"));
                }
                break;
            // An invalid source adds nothing after the user name.
            case Shark.EItemSource.ESourceInvalid:
                break;
            // Loot, stall purchases and any unlisted source add only the colored item name.
            case Shark.EItemSource.ESourceLoot:
            case Shark.EItemSource.ESourceStallBuy:
            default:
                items.Add(colorItemName);
                break;
        }

        return items;
    }
    
	/// <summary>
	/// Builds the arguments for function-shout broadcasts: the player name, then params chosen by
	/// the EMsgType parsed from paramsList[0]. paramsList needs at least one element that parses as
	/// an int. Unknown types yield only the player name.
	/// </summary>
	public static List<string> FunctionShoutGetParam(string PlayerName, List<string> paramsList)
    {
        List<string> itemList = new List<string>();

        //PlayerName
        itemList.Add(PlayerName);

        EMsgType msgType=(EMsgType)int.Parse(paramsList[0]);
        switch (msgType)
        {
			case EMsgType.MapGoal:
            // An EShujuType value is cast into EMsgType here; the compiler rejects it if it equals
            // another case label.
            case (EMsgType)EShujuType.ESubtitle:
			case EMsgType.GatherMaterials:
			case EMsgType.KillMonster:
			case EMsgType.KillWithTowerDefense:
			case EMsgType.KillWithBoss:
			case EMsgType.PassCopyScene:
			case EMsgType.GuildBoss:
			case EMsgType.FactionWar:
			case EMsgType.EscortCart:
			case EMsgType.OpenTreasure:
			case EMsgType.WorldBossKill:
			case EMsgType.ArenaRank:
				// These types pass every param after the type index through unchanged.
				for (int i = 1; i < paramsList.Count; i++)
	            {
	                //para
	                itemList.Add(paramsList[i]);
	            }
				break;
			case EMsgType.ItemGet:
			case EMsgType.RareItemGet:
				// Item messages are formatted only with exactly four params: type, quality index,
				// item name and map name. Any other count leaves just the player name.
				if(paramsList.Count==4)
				{
					int itemQuality = int.Parse(paramsList[1]);
					string colorItemName = ChatTool.SetTextColor(ColorManager.ItemQualityColor[itemQuality],"[" + paramsList[2] + "]");
					//itemName
					itemList.Add(colorItemName);
					//MapName
					itemList.Add(paramsList[3]);
				}
				break;
			case EMsgType.Prestige:
				// With four params, [1] indexes the quality color table and [2] becomes the
				// bracketed colored name; [3] is not used.
				if(paramsList.Count==4)
				{
					int prestigeId = int.Parse(paramsList[1]);
					string prestigeName = ChatTool.SetTextColor(ColorManager.ItemQualityColor[prestigeId],"[" + paramsList[2] + "]");
					//itemName
					itemList.Add(prestigeName);
				}
				break;
			default:
				break;
        }

        return itemList;
    }
    
    /// <summary>
    /// Builds the argument list and link list for one system broadcast and posts it to chat.
    /// </summary>
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SystemBroadcastMsg _msg = msg as Shark.GC_DispatchEventList.GC_SystemBroadcastMsg;
        if (_msg == null)
        {
            return;
        }
        // No message is posted before the main player exists.
        if (Singleton<ObjManager>.Instance.MainPlayer == null)
        {
            return;
        }

        // items collects the template arguments in order; the user name, when sent, is the first
        // one for most types.
        List<string> items = new List<string>();
        
        if (_msg.UserNameSpecified)
        {
            items.Add(_msg.UserName);
        }

        // SystemType is cast without a range check; a value with no case keeps only the optional
        // user name.
        ESystemMessageType type = (ESystemMessageType)_msg.SystemType;
        switch (type)
        {
            case ESystemMessageType.ESystemMessageType_BlackSmith:
            case ESystemMessageType.ESystemMessageType_PracticeSpell:
            case ESystemMessageType.ESystemMessageType_Advanced:
            case ESystemMessageType.ESystemMessageType_Qinggong:
            case ESystemMessageType.ESystemMessageType_ImproveTalisman:
            case ESystemMessageType.ESystemMessageType_PracticeMoneyFinger:
            case ESystemMessageType.ESystemMessageType_UseAssistant:
            case ESystemMessageType.ESystemMessageType_GetTreasureMap:
            case ESystemMessageType.ESystemMessageType_SoartoBOSS:
            case ESystemMessageType.ESystemMessageType_BattlePassGetWord:
            
                // These types append the params exactly as sent, after the optional user name.
                if (_msg.ParamList.Count > 0)
                {
                    items.AddRange(_msg.ParamList);
                }
                break;
            case ESystemMessageType.ESystemMessageType_GetInvitedReward:
                if (_msg.ParamList.Count > 0)
                {
					// Only the first param is used: it is parsed as a level and formatted by
					// Utils.GetLvlString.
					items.Add(Utils.GetLvlString(int.Parse(_msg.ParamList[0]),true));
                }
                break;
            case ESystemMessageType.ESystemMessageType_GetTreasureFragment:
                List<string> paralist = new List<string>();
                paralist.Clear();
                int urlcount = 0;
                // Params alternate between text and items. Even indexes are plain text copied as
                // is. Each non-empty odd index is an item name matched in order to the next entry
                // of _msg.url, whose Params[0] is the item id. An empty odd entry stays empty and
                // uses no url. Example: {"a","Gem","b",""} with one url gives {"a", quality color
                // + "Gem" + "[-]", "b", ""}.
                for (int i = 0; i < _msg.ParamList.Count; i++)
                {
                    if (i % 2 == 0)
                    {
                        paralist.Add(_msg.ParamList[i]);
                    }
                    else
                    {
                        if (_msg.ParamList[i] != "")
                        {
                            // The url list needs at least as many entries as there are non-empty
                            // odd params, because urlcount moves forward once for each of them.
                            Shark.GC_DispatchEventList.UrlData urlItem = _msg.url[urlcount];
                            int itemId = int.Parse(_msg.url[urlcount++].Params[0]);
                            Shark.Tab_CommonItem item = DataInstance<Tab_CommonItem>.Instance.GetDataById(itemId);
                            if (item!=null)
                            {
                                // The table's quality picks the color prefix and "[-]" closes it;
                                // when the id isn't in Tab_CommonItem, the url's ShowStr is shown
                                // instead.
                                paralist.Add(ColorManager.ItemQualityColor[item.Quality]  + _msg.ParamList[i] + "[-]");
                            }
                            else
                            {
                                paralist.Add(urlItem.ShowStr);
                            }
                        }
                        else
                        {
                            paralist.Add("");
                        }
                    }
                }
                items.AddRange(paralist);
                break;
            case ESystemMessageType.ESystemMessageType_Function_Shout:
                // The list is replaced, so the name added above is dropped here and
                // FunctionShoutGetParam adds UserName back as the first entry.
                items = FunctionShoutGetParam(_msg.UserName, _msg.ParamList);
                break;
            case ESystemMessageType.ESystemMessageType_GetItem:
					// For festival sources, the grade in params[5] is rewritten in the message
					// before formatting. Grades 10 to 49 become number[grade/10] + grade%10 + a
					// suffix string, so 23 becomes number[2] + "3" + the suffix. Grades below 10,
					// 50 and above, or non-numeric values are left unchanged.
					if(int.Parse(_msg.ParamList[0])==(int)Shark.EItemSource.ESourceGainFestival)
					{
						// number[0] is an empty string and is never picked, because grades below
						// 10 skip the rewrite.
						string[] number = new string[]{"",StrDictionary.GetClientDictionaryString("#{1667106}"),
						StrDictionary.GetClientDictionaryString("#{1667107}"),
						StrDictionary.GetClientDictionaryString("#{1667108}"),
						StrDictionary.GetClientDictionaryString("#{1667109}")};
						int FestivalGrade;
						if(int.TryParse(_msg.ParamList[5],out FestivalGrade))
						{
							if(FestivalGrade>=10)
							{
								if(FestivalGrade<50)
								{
									_msg.ParamList[5]=number[FestivalGrade/10]+(FestivalGrade%10)+StrDictionary.GetClientDictionaryString("#{1669074}");
								}
							}
						}
					}
			// FormatGetItemMsg rebuilds the whole list from the possibly rewritten params.
			items = FormatGetItemMsg(_msg.UserName, _msg.ParamList);

			break;
            case ESystemMessageType.ESystemMessageType_UseItem:
                items = FormatGetItemMsg(_msg.UserName, _msg.ParamList);
                break;
            case ESystemMessageType.ESystemMessageType_SoaringDesc:
                // Nothing is posted unless the EOpen_CoupleLangManxianshi bit is set in
                // FunctionOpen.
                if (!Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpen.EOpen_CoupleLangManxianshi))
                {
                    return;
                }
                if (_msg.ParamList.Count > 0)
                {
                    int activityId = int.Parse(_msg.ParamList[0]);
                    if (activityId == (int)EActivityId.EActivity_OtherDemon)//魔君来袭，显示公会活动
                    {
                        // Only players at level 50 or above who belong to a guild get the queued
                        // guild-activity event; the broadcast is still posted for everyone else.
                        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 50 &&
                            GameManager.gameManager.PlayerDataPool.GuildId > 0)
                        {
                            //服务端不方便下发信息，这里最后自己拼串
                            EventUnit eventunit = new EventUnit();
                            eventunit.EventType = (int)EEventType.ENET_EventTools;
                            eventunit.AcitivityID = (int)EActivityId.EActivity_GuildDemLordcoming;
                            GameManager.gameManager.FuncEventManager.AddNewEventQueue(eventunit);
                        }
                    }
                    else if (activityId == (int)EActivityId.ECoupleLang)
                    {
                        // Couple broadcasts need four params: [1] and [2] are shown as text, and
                        // [3] is a Tab_MarrySceneInfo id.
                        if (_msg.ParamList.Count < 4)
                        {
                            return;
                        }
                        Tab_LimitActivityBroadcast data = DataInstance<Tab_LimitActivityBroadcast>.Instance.GetDataById(activityId);
                        if (data != null)
                        {
                            // The tip UI event fires unless the activity row exists and its
                            // JoinLimit is above the player's level; a missing activity row counts
                            // as allowed.
                            bool ifcan = true;
                            Tab_ActivityBase activity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(data.ActivityID);
                            if (activity != null && activity.JoinLimit > GameManager.gameManager.PlayerDataPool.AttrData.Level)
                            {
                                ifcan = false;
                            }
                            if (ifcan)
                            {
                                CEventManager.Instance.FireEvent(EEventType.EOpenCoupleLangTipUI,activityId);
                            }
                        }
                        items.Add(_msg.ParamList[1]);
                        items.Add(_msg.ParamList[2]);
                        Tab_MarrySceneInfo marrySceneData = DataInstance<Tab_MarrySceneInfo>.Instance.GetDataById(int.Parse(_msg.ParamList[3]));
                        if (marrySceneData == null)
                        {
                            return;
                        }
                        // CurServerTime is multiplied by 10000 to get DateTime ticks, so it is
                        // treated as milliseconds counted from DateTime's zero point.
                        DateTime date = new DateTime(ServerTimeHelper.CurServerTime * 10000);
                        // StartTime is read as HHMMSS. For example, 203000 gives 20 and 30, which
                        // is shown as "20:30" after the month and day strings.
                        items.Add(date.Month + StrDictionary.GetClientDictionaryString("#{25610}") +
                            date.Day + StrDictionary.GetClientDictionaryString("#{1663083}") +
                            (marrySceneData.StartTime / 10000).ToString("00") + ":" + (marrySceneData.StartTime / 100 % 100).ToString("00"));
                    }
                    else
                    {
                        Tab_LimitActivityBroadcast data = DataInstance<Tab_LimitActivityBroadcast>.Instance.GetDataById(activityId);
                        if (data != null)
                        {
                            bool ifcan = true;
                            Tab_ActivityBase activity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(data.ActivityID);
                            // When an activity row exists and CanInsertActivity rejects it, the
                            // handler ends and no chat message is posted.
                            if (activity != null && !ActivityUtils.CanInsertActivity(activity))
                            {
                                return;
                            }
                            if (activity != null && activity.JoinLimit > GameManager.gameManager.PlayerDataPool.AttrData.Level)
                            {
                                ifcan = false;
                            }
                            if (ifcan)
                            {
                                CEventManager.Instance.FireEvent(EEventType.EOpenCoupleLangTipUI,activityId);
                            }
                        }
                    }
                }
                break;
            case ESystemMessageType.ESystemMessageType_JoinWorldBossActivity:
                if (_msg.ParamList.Count > 0)
                {
                    int shijieBossId = -1;
                    // A non-numeric first param adds no names, but the world-boss link below is
                    // still added because that link checks only the param count.
                    if (int.TryParse(_msg.ParamList[0], out shijieBossId))
                    {
                        Tab_WorldBoss bossData = DataInstance<Tab_WorldBoss>.Instance.GetDataById(shijieBossId);
                        if (bossData != null)
                        {
                            // A group-point boss takes its name from Tab_GroupPoint through Param;
                            // any other type reads Tab_RoleBaseAttr.
                            if (bossData.Type == (int)Games.GlobeDefine.GameDefine_Globe.OBJ_TYPE.OBJ_TYPE_GROUP_POINT)
                            {
                                Tab_GroupPoint gpTable = DataInstance<Tab_GroupPoint>.Instance.GetDataById(bossData.Param);
                                if (gpTable != null)
                                    items.Add(gpTable.Name);
                            }
                            else
                            {
                                Tab_RoleBaseAttr bossNameTable = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(bossData.Param);
                                if (bossNameTable != null)
                                    items.Add(bossNameTable.Name);
                            }
                            Tab_SceneClass sceneName = DataInstance<Tab_SceneClass>.Instance.GetDataById(bossData.SceneID);
                            if (sceneName != null)
                            {
                                items.Add(sceneName.Name);
                            }
                        }
                    }
                }
                break;
            case ESystemMessageType.ESystemMessageType_yilaimofanforjoyful:
                for (int i = 0; i < _msg.ParamList.Count; i++)
                {
                    items.Add(_msg.ParamList[i]);
                }
                break;
            case ESystemMessageType.ESystemMessageType_BouncingItem:
                // This type expects at least two params: a quality index and the item name.
                int itemQuality = int.Parse(_msg.ParamList[0]);
                string itemNameText = ChatTool.SetTextColor(ColorManager.ItemQualityColor[itemQuality],"[" + _msg.ParamList[1] + "]");
                items.Add(itemNameText);
                break;
            case ESystemMessageType.ESystemMessageType_BroadCastFriend:
                if (_msg.ParamList.Count == 5) //5个参数代表好友系统的广播
                {
                    // [4] is an index into ChatItemQualityColor. [1] is replaced in the message
                    // with the colored name, all five params are added, and the last one, the
                    // color index, is removed again.
                    int FriendItemQuality = int.Parse(_msg.ParamList[4]);
                    string FriendItemNameText = ChatTool.SetTextColor(ColorManager.ChatItemQualityColor[FriendItemQuality],"[" + _msg.ParamList[1] + "]");
                    _msg.ParamList[1] = FriendItemNameText;
                    items.AddRange(_msg.ParamList);                
                    items.RemoveAt(items.Count - 1); //移除颜色参数
                }
                break;
            case ESystemMessageType.ESystemMessageType_StealItem:
                // [0] is the name and [1] the quality index; unlike the other item types, the name
                // is not bracketed.
                int itemQua = int.Parse(_msg.ParamList[1]);
                string itemNameTex = ChatTool.SetTextColor(ColorManager.ItemQualityColor[itemQua],_msg.ParamList[0]);
                items.Add(itemNameTex);
                break;
            default:
                break;
        }
        //系统消息添加url
        List<Shark.GC_DispatchEventList.UrlData> urlList = null;
        // A player link needs both guid and name, and it goes before the message's own urls.
        if (_msg.UserGuidSpecified && _msg.UserNameSpecified)
        {
            urlList = new List<Shark.GC_DispatchEventList.UrlData>();
            urlList.Add(ChatTool.CreateUrlData(_msg.UserName, -1, EChatUrlType.EChatUrlType_ShowPerson, _msg.UserGuid.ToString()));
        }
        if (_msg.url.Count>0)
        {
            if (urlList==null)
            {
                urlList = new List<Shark.GC_DispatchEventList.UrlData>();
            }
            urlList.AddRange(_msg.url);
        }
        // Each of these types appends one fixed link with the same label string and its own link
        // type and target value.
        if (type == ESystemMessageType.ESystemMessageType_JoinWorldBossActivity)
        {
            if (_msg.ParamList.Count>0)
            {
                if (urlList==null)
                {
                    urlList = new List<Shark.GC_DispatchEventList.UrlData>();
                }
                urlList.Add(ChatTool.CreateUrlData(StrDictionary.GetClientDictionaryString("#{1118}"), -1, EChatUrlType.EChatUrlType_WorldBoss, _msg.ParamList[0]));
            }
        }
        else if (type == ESystemMessageType.ESystemMessageType_UseAssistantButMoneyNotEnough)
        {
            if (urlList == null)
            {
                urlList = new List<Shark.GC_DispatchEventList.UrlData>();
            }
            urlList.Add(ChatTool.CreateUrlData(StrDictionary.GetClientDictionaryString("#{1118}"), -1, EChatUrlType.EChatUrlType_RechargeMallChongzhi, "2"));
        }
        else if(type == ESystemMessageType.ESystemMessageType_GetGelvanizeItem)
        {
            if (urlList == null)
            {
                urlList = new List<Shark.GC_DispatchEventList.UrlData>();
            }
            urlList.Add(ChatTool.CreateUrlData(StrDictionary.GetClientDictionaryString("#{1118}"), -1, EChatUrlType.EChatUrlType_RechargeMallChongzhi, "6"));
        }
        else if(type == ESystemMessageType.ESystemMessageType_ExchangeItem)
        {
            if (urlList == null)
            {
                urlList = new List<Shark.GC_DispatchEventList.UrlData>();
            }
            urlList.Add(ChatTool.CreateUrlData(StrDictionary.GetClientDictionaryString("#{1118}"), -1, EChatUrlType.EChatUrlType_Duihuan, "3"));
        }
        else if(type == ESystemMessageType.ESystemMessageType_CanTreasure)
        {
            if (urlList == null)
            {
                urlList = new List<Shark.GC_DispatchEventList.UrlData>();
            }
            urlList.Add(ChatTool.CreateUrlData(StrDictionary.GetClientDictionaryString("#{1118}"), -1, EChatUrlType.EChatUrlType_Duihuan, "5"));
        }

        // UseAssistant discards the items and links built above and posts only DicInfo.
        if (type == ESystemMessageType.ESystemMessageType_UseAssistant)
        {
            GameManager.gameManager.ChatManager.AddPlayMethodSystemMessage(_msg.DicInfo);
            return;
        }
        // Without DicInfo the text comes from DicId; otherwise DicInfo is the template. Both calls
        // get the items as an array and urlList, which stays null when no link was added.
        if (!_msg.DicInfoSpecified)
        {
            GameManager.gameManager.ChatManager.AddSystemShoutMessage(_msg.DicId, type, items.ToArray(), urlList);
        }
        else
        {
            GameManager.gameManager.ChatManager.AddSystemShoutMessageByString(_msg.DicInfo, type, items.ToArray(), urlList);
        }
    }
}

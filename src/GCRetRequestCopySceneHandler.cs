/*
 * Builds the notice for a server reply about checks done before entering a copy scene (per the
 * Chinese comment), as a list of script event items. The first item is a message whose text lists
 * each check that was hit. Some checks are optional flags. The rest are lists of member guids, and
 * each guid is resolved through the team manager to a member's name. A guid that does not match a
 * current team member adds no name, although its heading stays. Items go into a locally created
 * GC_DispatchEventList in a fixed order: the message, then the script 20005 item, then the item
 * for the reply's own script id.
 */
using Shark;
using DataCenter;

public class GCRetRequestCopySceneHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        // The cast yields null for any other message type, and the method then returns before
        // building anything.
        GC_DispatchEventList.GC_RetRequestCopyScene dmsg = msg as GC_DispatchEventList.GC_RetRequestCopyScene;
        if (dmsg == null)
        {
            return;
        }
        GC_DispatchEventList ev = new GC_DispatchEventList();

        //  进副本检测异常脚本内容
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();

        // Each flag counts only when its Specified companion is also set, so an absent field and a
        // false value both add nothing; each flag that is set adds one dictionary line ending in a
        // newline.
        if (dmsg.UserHaveMissionSpecified && dmsg.UserHaveMission)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{8543}") + "\n");
        }

        if (dmsg.NotTeamLeaderSpecified && dmsg.NotTeamLeader)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{8544}") + "\n");
        }

        if (dmsg.TeamLeaderLevelSpecified && dmsg.TeamLeaderLevel)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{8545}") + "\n");
        }

        // Each guid list adds a heading line with a colon, then one line per member found; an
        // empty list adds neither.
        if (dmsg.UserViolateLvl.Count > 0)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{1669086}") + "：\n");
            // Of all the groups, only this heading is followed by an [FF0000] tag before the
            // member names.
            strBuilder.Append("[FF0000]");

            for (int i = 0; i < dmsg.UserViolateLvl.Count; ++i)
            {
                // A null result, meaning the guid is not in the current team, skips the name but
                // keeps the heading already appended.
                TeamMemberUnit member = GameManager.gameManager.TeamManager.GetMemberByGuid(dmsg.UserViolateLvl[i]);
                if (member != null)
                {
                    strBuilder.Append(member.Name);
                    strBuilder.Append("[-]\n");
                }
            }
        }

        if (dmsg.UserViolateJingJie.Count > 0)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{1669087}") + "：\n");

            for (int i = 0; i < dmsg.UserViolateJingJie.Count; ++i)
            {
                TeamMemberUnit member = GameManager.gameManager.TeamManager.GetMemberByGuid(dmsg.UserViolateJingJie[i]);
                if (member != null)
                {
                    strBuilder.Append(member.Name);
                    strBuilder.Append("[-]\n");
                }
            }
        }

        if (dmsg.UserViolatePos.Count > 0)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{1669088}") + "：\n");

            for (int i = 0; i < dmsg.UserViolatePos.Count; ++i)
            {
                TeamMemberUnit member = GameManager.gameManager.TeamManager.GetMemberByGuid(dmsg.UserViolatePos[i]);
                if (member != null)
                {
                    strBuilder.Append(member.Name);
                    strBuilder.Append("[-]\n");
                }
            }
        }

        if (dmsg.UserViolateTimes.Count > 0)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{1669089}") + "：\n");

            for (int i = 0; i < dmsg.UserViolateTimes.Count; ++i)
            {
                TeamMemberUnit member = GameManager.gameManager.TeamManager.GetMemberByGuid(dmsg.UserViolateTimes[i]);
                if (member != null)
                {
                    strBuilder.Append(member.Name);
                    strBuilder.Append("[-]\n");
                }
            }
        }

        if (dmsg.UserViolateJQ.Count > 0)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{1669090}") + "：\n");

            for (int i = 0; i < dmsg.UserViolateJQ.Count; ++i)
            {
                TeamMemberUnit member = GameManager.gameManager.TeamManager.GetMemberByGuid(dmsg.UserViolateJQ[i]);
                if (member != null)
                {
                    strBuilder.Append(member.Name);
                    strBuilder.Append("[-]\n");
                }
            }
        }

        if (dmsg.UserDead.Count > 0)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{1669091}") + "：\n");

            for (int i = 0; i < dmsg.UserDead.Count; ++i)
            {
                TeamMemberUnit member = GameManager.gameManager.TeamManager.GetMemberByGuid(dmsg.UserDead[i]);
                if (member != null)
                {
                    strBuilder.Append(member.Name);
                    strBuilder.Append("[-]\n");
                }
            }
        }

        if (dmsg.UserViolateStory.Count > 0)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{1669092}") + "：\n");

            for (int i = 0; i < dmsg.UserViolateStory.Count; ++i)
            {
                TeamMemberUnit member = GameManager.gameManager.TeamManager.GetMemberByGuid(dmsg.UserViolateStory[i]);
                if (member != null)
                {
                    strBuilder.Append(member.Name);
                    strBuilder.Append("[-]\n");
                }
            }
        }

        if (dmsg.UserViolateFly.Count > 0)
        {
            strBuilder.Append(StrDictionary.GetClientDictionaryString("#{1669093}") + "：\n");

            for (int i = 0; i < dmsg.UserViolateFly.Count; ++i)
            {
                TeamMemberUnit member = GameManager.gameManager.TeamManager.GetMemberByGuid(dmsg.UserViolateFly[i]);
                if (member != null)
                {
                    strBuilder.Append(member.Name);
                    strBuilder.Append("[-]\n");
                }
            }
        }

        // The message item is added even when no check produced text, and then its string is
        // whatever the untouched builder returns.
        GC_DispatchEventList.Struct_ScriptEventItem addItem = new GC_DispatchEventList.Struct_ScriptEventItem();
        addItem.type = 2;       // #define	ET_MESSAGE			2	// 提示
        addItem.strString = strBuilder.ToString();
        ev.itemList.Add(addItem);

        // A non-empty UserViolatePos list adds a second item: type 1, fixed script id 20005, state
        // -1 and index 0, with its text from the dictionary.
        if(dmsg.UserViolatePos.Count > 0)
        {
            GC_DispatchEventList.Struct_ScriptEventItem addItem2 = new GC_DispatchEventList.Struct_ScriptEventItem();
            addItem2.type = 1;
            addItem2.scriptId = 20005;
            addItem2.state = -1;
            addItem2.index = 0;
            addItem2.strString = StrDictionary.GetClientDictionaryString("#{1672017}");
            ev.itemList.Add(addItem2);
        }

        if (dmsg.IdObj != -1)
        {
            Games.LogicObj.Obj_Character obj = Singleton<ObjManager>.GetInstance().FindObjCharacterInScene(dmsg.IdObj);
        }

        // An IdScript of -1 means no script item. Any other value adds a type 1 item aimed at that
        // script with index 99999, and it lands after the 20005 item when both are present.
        if (dmsg.IdScript != -1)
        {
            GC_DispatchEventList.Struct_ScriptEventItem addItem2 = new GC_DispatchEventList.Struct_ScriptEventItem();
            addItem2.type = 1;
            addItem2.scriptId = dmsg.IdScript;
            addItem2.state = -1;
            addItem2.index = 99999;
            addItem2.strString = StrDictionary.GetClientDictionaryString("#{1669094}");
            ev.itemList.Add(addItem2);
        }
    }
}

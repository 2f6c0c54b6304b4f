/*
 * Holds one friend-list entry on the client. It is filled either from a server friend-search
 * message or from a JSON object. The message path copies the top-level group, type, point and
 * verification fields plus the nested member's identity, level, guild and online fields. The JSON
 * path parses each field from its text form and supplies defaults when the realm level or guild
 * name is absent. Entries compare equal by Guid alone.
 */
using System;
using LitJson;
using Shark;
using Games.GlobeDefine;
using System.Linq;

public class FriendUnit
{
    public int Group { get; set; }

    public int Type { get; set; }

    public int FriendPoint { get; set; }

    public long Guid { get; set; }

    public int Level { get; set; }

    public int Menpai { get; set; }

    public string Name { get; set; }

    public int Portrait { get; set; }

    public long GulidId { get; set; }

    public bool IsOnline { get; set; }

    public bool IsSelect { get; set; }

    public int ObjId { get; set; }

    public bool IsHaveNoReadMsg { get; set; }

    public bool IsVerif { get; set; }

    public string GuildName { get; set; }

    public int RealmLvl { get; set; }

    public FriendUnit(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit vSmdFriendUnit)
    {
        InitData(vSmdFriendUnit);

    }

    /// <summary>
    /// Sets every property except IsSelect and IsHaveNoReadMsg, so calling it on an existing entry
    /// refreshes that entry without touching its selection or unread flag.
    /// </summary>
    public void InitData(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDFriendUnit vSmdFriendUnit)
    {
        this.Group = vSmdFriendUnit.Group;
        this.Type = vSmdFriendUnit.Type;
        this.FriendPoint = vSmdFriendUnit.FriendPoint;
        this.Guid = vSmdFriendUnit.Member.Guid;
        this.Level = vSmdFriendUnit.Member.Level;
        this.Menpai = vSmdFriendUnit.Member.Menpai;
        this.Name = vSmdFriendUnit.Member.Name;
        this.Portrait = vSmdFriendUnit.Member.Portrait;
        this.GulidId = vSmdFriendUnit.Member.GuildId;
        this.IsOnline = vSmdFriendUnit.Member.isOnline;
        this.ObjId = vSmdFriendUnit.Member.ObjId;
        this.IsVerif = vSmdFriendUnit.IsVerif;
        this.GuildName = vSmdFriendUnit.Member.Guildname;
        this.RealmLvl = vSmdFriendUnit.Member.ReamlLevel;
    }

    /// <summary>
    /// Each field is read as text and converted with Convert, so text that does not parse as a
    /// number or boolean makes construction throw. The keys MenPai, IsOnLine, GulidId and IsVerrf
    /// must match the stored spelling exactly.
    /// </summary>
    public FriendUnit(JsonData vData)
    {
        this.Group = Convert.ToInt32(vData["Group"].ToString());
        this.Type = Convert.ToInt32(vData["Type"].ToString());
        this.FriendPoint = Convert.ToInt32(vData["FriendPoint"].ToString());
        this.Guid = Convert.ToInt64(vData["Guid"].ToString());
        this.Level = Convert.ToInt32(vData["Level"].ToString());
        this.Menpai = Convert.ToInt32(vData["MenPai"].ToString());
        this.Name = vData["Name"].ToString();
        this.Portrait = Convert.ToInt32(vData["Portrait"].ToString());
        this.GulidId = Convert.ToInt64(vData["GulidId"].ToString());
        this.IsOnline = Convert.ToBoolean(vData["IsOnLine"].ToString());
        this.ObjId = Convert.ToInt32(vData["ObjId"].ToString());
        this.IsVerif = Convert.ToBoolean(vData["IsVerrf"].ToString());
        // Searches the serialized JSON text for the key name; when it is not found, RealmLvl falls
        // back to 1.
        if (vData.ToJson().Contains("RealmLvl"))
        {
            this.RealmLvl = Convert.ToInt32(vData["RealmLvl"].ToString());
        }
        else
        {
            this.RealmLvl = 1;
        }

        // Casting to IDictionary tests for the key before indexing, and a null value is also
        // rejected, so an absent or null GuildName yields an empty string.
        if (((System.Collections.IDictionary)vData).Contains("GuildName") && vData["GuildName"] != null)
        {
            this.GuildName = vData["GuildName"].ToString();
        }
        else
        {
            this.GuildName = string.Empty;
        }
     }

    /// <summary>
    /// Only Guid decides equality, so two entries with different Level or Name still compare equal;
    /// exact runtime types must match, so a subclass instance never equals a base instance.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null || GetType() != obj.GetType())
        {
            return false;
        }
        return this.Guid == ((FriendUnit)obj).Guid;
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }
}

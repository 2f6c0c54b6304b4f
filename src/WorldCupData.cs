/*
 * Holds World Cup event data in one of three shapes, chosen by constructor: a match with its bet
 * rates, player counts, point totals and last match; a shop item list; or a rank with its point
 * total and rank list. Each constructor sets only its own group of members and leaves the rest at
 * default values, except the shop list, which is never null.
 */
using System.Collections.Generic;
using Shark;

public class WorldCupData
{
	/// <summary>
	/// The list is created once and never replaced, so a reference taken from WorldCupShopData
	/// stays valid after later assignments.
	/// </summary>
	private List<GC_DispatchEventList.GC_SearchFriend_Ret.GCWorldCupShopData> m_WorldCupShopData = new List<GC_DispatchEventList.GC_SearchFriend_Ret.GCWorldCupShopData>();
	public int Rank;
	public int RankWorldCupPoint;
	public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupRankUnit> RankList;

	public int MatchId { get; set; }
	public int Team1Id { get; set; }
	public int Team2Id { get; set; }
	public int Team1PlayerCount { get; set; }
	public int Team2PlayerCount { get; set; }
	public int DrawPlayerCount { get; set; }
	public float BetTeam1Rate { get; set; }
	public float BetTeam2Rate { get; set; }
	public float BetDrawRate { get; set; }
	public int BetTeam1WorldCupPoint { get; set; }
	public int BetTeam2WorldCupPoint { get; set; }
	public int BetDrawWorldCupPoint { get; set; }
	public int MaxBetPoint { get; set; }
	public long MatchBeginTime { get; set; }
	public bool IsCanDraw { get; set; }
	public GC_DispatchEventList.GC_SearchFriend_Ret.GCLastMatchData LastMatchData { get; set; }

	public List<GC_DispatchEventList.GC_SearchFriend_Ret.GCWorldCupShopData> WorldCupShopData
	{
		get { return m_WorldCupShopData; }
		// Assigning copies the items into the existing list rather than keeping the caller's list;
		// a null value makes AddRange throw after the list is already cleared.
		set
		{
			m_WorldCupShopData.Clear();
			m_WorldCupShopData.AddRange(value);
		}
	}

	/// <summary>
	/// matchBeginTime comes before maxBetPoint here, unlike the property order, so callers must
	/// follow this parameter order.
	/// </summary>
	public WorldCupData(	int matchId, int team1Id, int team2Id, int team1PlayerCount, int team2PlayerCount, 
							int drawPlayerCount, float betTeam1Rate, float betTeam2Ratet, float betDrawRate, int betTeam1WorldCupPoint,
							int betTeam2WorldCupPoint, int betDrawWorldCupPoint, long matchBeginTime, int maxBetPoint, bool isCanDraw, GC_DispatchEventList.GC_SearchFriend_Ret.GCLastMatchData lastMatchData )
	{
		MatchId = matchId;
		Team1Id = team1Id;
		Team2Id = team2Id;
		Team1PlayerCount = team1PlayerCount;
		Team2PlayerCount = team2PlayerCount;
		DrawPlayerCount = drawPlayerCount;
		BetTeam1Rate = betTeam1Rate;
		BetTeam2Rate = betTeam2Ratet;
		BetDrawRate = betDrawRate;
		BetTeam1WorldCupPoint = betTeam1WorldCupPoint;
		BetTeam2WorldCupPoint = betTeam2WorldCupPoint;
		BetDrawWorldCupPoint = betDrawWorldCupPoint;
		MatchBeginTime = matchBeginTime;
		MaxBetPoint = maxBetPoint;
		IsCanDraw = isCanDraw;
		LastMatchData = lastMatchData;
	}

	public WorldCupData(List<GC_DispatchEventList.GC_SearchFriend_Ret.GCWorldCupShopData> nShopData)
	{
		WorldCupShopData = nShopData;
	}

	/// <summary>
	/// Unlike the shop list, RankList keeps the caller's list itself, so later changes to that list
	/// show through here.
	/// </summary>
	public WorldCupData(int nRank, int nPoint, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDWorldCupRankUnit> nRankList)
	{
		Rank = nRank;
		RankWorldCupPoint = nPoint;
		RankList = nRankList;
	}
}

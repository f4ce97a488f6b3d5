/*
 * Fetches the top ranking list for m_PlayerData.ID and rebuilds the player's best-rank collections
 * and own rank from the reply. When tour_remain_time is present, it is stored on login_data before
 * the result code is checked, so it updates even on failure. On code 0 the top_rank_list array
 * fills BestRankDict and FriendBestRankList, which are then sorted, and the my_rank object sets
 * the player's rank and high scores. m_CallBack runs after both steps. Other codes and unparseable
 * bodies go to ProcessServerError.
 */
using System.Collections.Generic;
using UnityEngine;
public class WWWTop_rank_list : WWWProtocolBase
{
	public PlayerData m_PlayerData;

	public TopRankListCallBack m_CallBack;

	protected override void Awake()
	{
		base.Awake();
		setCategory("top_rank_list#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();
		addParam("user_id", m_PlayerData.ID);
		return _form;
	}

	protected override void ProcessResponse(WWW www)
	{
		Dictionary<string, object> dictionary = JsonUtil.JsonDeserialize(www.text);
		if (dictionary == null)
		{
			ProcessServerError(default(CommonCBData));
			return;
		}
		Dictionary<string, object> dataDict = DataManager.Inst.DoJsonDeserializeResult(dictionary);
		TopRankListCBData topRankListCBData = new TopRankListCBData();
		topRankListCBData.Result.Code = JsonUtil.GetIntValue(dataDict, "code");
		topRankListCBData.Result.Message = string.Empty + JsonUtil.GetStringValue(dataDict, "msg");
		if (dictionary.ContainsKey("tour_remain_time"))
		{
			int intValue = JsonUtil.GetIntValue(dictionary, "tour_remain_time");
			DataManager.Inst.PlayerData.login_data.tour_remain_time = intValue;
		}
		if (topRankListCBData.Result.Code == 0)
		{
			List<object> listValue = JsonUtil.GetListValue(dictionary, "top_rank_list");
			ExtractFriendList(listValue);
			Dictionary<string, object> myRank = DataManager.Inst.DoJsonDeserializeSubject(dictionary, "my_rank");
			SetMyRank(myRank);
		}
		else
		{
			ProcessServerError(topRankListCBData.Result);
			return;
		}
		m_CallBack(topRankListCBData);
	}

	protected override void ProcessWWWError(WWW www)
	{
		TopRankListCBData topRankListCBData = new TopRankListCBData();
		topRankListCBData.Result = m_NetworkMgr.ProcessWWWError(www);
		m_CallBack(topRankListCBData);
	}

	private void ProcessServerError(CommonCBData commonCBData)
	{
		TopRankListCBData topRankListCBData = new TopRankListCBData();
		topRankListCBData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
		m_CallBack(topRankListCBData);
	}

	private void ExtractFriendList(List<object> friendList)
	{
		Dictionary<string, object> dictionary = null;
		FriendData friendData = null;
		// Both collections are cleared and then filled in the same loop, so they end up holding
		// the same entries; a user_id repeated within one reply makes Dictionary.Add throw.
		m_PlayerData.BestRankDict.Clear();
		m_PlayerData.FriendBestRankList.Clear();
		for (int i = 0; i < friendList.Count; i++)
		{
			dictionary = (Dictionary<string, object>)friendList[i];
			friendData = new FriendData();
			SetFriendData(dictionary, friendData);
			m_PlayerData.BestRankDict.Add(friendData.ID, friendData);
			m_PlayerData.FriendBestRankList.Add(friendData);
		}
		m_PlayerData.SortBestRankScoreList();
	}

	private void SetFriendData(Dictionary<string, object> friendInfo, FriendData friendData)
	{
		// Each field is set only when its key exists, so a missing key leaves the FriendData
		// default. Values go through ToString and int.Parse: a boxed 1200 becomes "1200" and then
		// 1200, and non-numeric text throws FormatException.
		object value = null;
		if (friendInfo.TryGetValue("user_id", out value))
		{
			friendData.ID = value.ToString();
		}
		if (friendInfo.TryGetValue("rank", out value))
		{
			friendData.ScoreRank = int.Parse(value.ToString());
		}
		if (friendInfo.TryGetValue("highscore", out value))
		{
			friendData.highscore_total = int.Parse(value.ToString());
		}
		if (friendInfo.TryGetValue("highscore_cid", out value))
		{
			friendData.highscore_total_cid = int.Parse(value.ToString());
		}
	}

	private void SetMyRank(Dictionary<string, object> myRank)
	{
		object value = null;
		if (myRank.TryGetValue("rank", out value))
		{
			DataManager.Inst.PlayerData.RankBest = int.Parse(value.ToString());
		}
		if (myRank.TryGetValue("highscore", out value))
		{
			// The single highscore value is written to both the total and the tour high score, and
			// highscore_cid likewise to both cid fields below.
			DataManager.Inst.PlayerData.user_data.highscore_total = int.Parse(value.ToString());
			DataManager.Inst.PlayerData.user_data.highscore_tour = int.Parse(value.ToString());
		}
		if (myRank.TryGetValue("highscore_cid", out value))
		{
			DataManager.Inst.PlayerData.highscore_total_cid = int.Parse(value.ToString());
			DataManager.Inst.PlayerData.highscore_tour_cid = int.Parse(value.ToString());
		}
	}
}

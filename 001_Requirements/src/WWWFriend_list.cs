/*
 * Fetches score data for the player's app friends. It sends their IDs, without the player's own
 * ID, as a JSON array. On success it copies the returned high scores into the player's own data
 * and into each matching FriendData of m_PlayerData.AppFriendDict. Then it sorts the friend score
 * list and calls m_CallBack. m_PlayerData must be set before the packet is built, because both the
 * user id and the friend list come from it.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Collections.Generic;
using Ionic.Zlib;


public class WWWFriend_list : WWWProtocolBase
{

	public string  m_user_id;
    public PlayerData m_PlayerData;

	/// <summary>
	/// Sent as test_data only when it is greater than zero.
	/// </summary>
	public int	   m_test_data;
	public FriendListCallBack	m_CallBack;

	public WWWFriend_list() : base()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();

        setCategory("friend_list#");
	}
	
	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();

		// The user id comes from m_PlayerData.ID, so m_PlayerData must not be null here.
		addParam("user_id", m_PlayerData.ID);

		// Friends with the player's own ID are left out, and the rest are sent as one JSON string
		// array. With no other friends an empty array is sent.
		List<string> fbfriendids = new List<string>();
		foreach(FriendData friend in m_PlayerData.AppFriendDict.Values)
		{
			if(friend.ID != m_PlayerData.ID)
			{
				fbfriendids.Add(friend.ID);
			}
		}
		
		string fbfriendJson = JsonUtil.JsonSerialize(fbfriendids);
		addParam("friend_ids", fbfriendJson);			 



		if (m_test_data > 0)
		{
			addParam("test_data", m_test_data);
		}
			
		return _form;
    }

    protected override void ProcessResponse(WWW www)
	{
		Dictionary<string, object> dict = JsonUtil.JsonDeserialize(www.text);
		if (dict == null)
		{
			ProcessServerError(new CommonCBData());
			return;
		}

		Dictionary<string, object> resultDict = DataManager.Inst.DoJsonDeserializeResult(dict);

		FriendListCBData cbData = new FriendListCBData();
		cbData.Result.Code    = JsonUtil.GetIntValue( resultDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue( resultDict, "msg");

		// tour_remain_time is stored whenever it is present, even when the code is non-zero.
		if (dict.ContainsKey("tour_remain_time"))
		{
			int tour_remain_time = JsonUtil.GetIntValue(dict, "tour_remain_time");
			DataManager.Inst.PlayerData.login_data.tour_remain_time = tour_remain_time;
		}

		if (cbData.Result.Code == 0)
		{
			ExtractCommonData(dict);

			List<object> friendList = JsonUtil.GetListValue(dict, "friend_list");

			if (dict.ContainsKey("tour_remain_time"))
				DataManager.Inst.PlayerData.login_data.tour_remain_time = JsonUtil.GetIntValue(dict, "tour_remain_time");
			ExtractFriendList(friendList);
			// Sorting runs after all entries are updated, so it works on the scores just read.
			m_PlayerData.SortFriendScoreList();
		}
		else
		{
			ProcessServerError(cbData.Result);
			return;
		}
		
		m_CallBack(cbData);
    }
	
    protected override void ProcessWWWError(WWW www)
    {
        FriendListCBData cbData = new FriendListCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);

        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
		Debug.Log("commonCBData :"+commonCBData.Message);

        FriendListCBData cbData = new FriendListCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);

        m_CallBack(cbData);
    }

	/// <summary>
	/// For each entry, a friend_id equal to the player's ID updates the player's own high scores.
	/// Every entry is then matched against AppFriendDict by a linear search that stops at the first
	/// friend with that ID. Entries with no matching friend change nothing else.
	/// </summary>
	private void ExtractFriendList(List<object> friendList)
	{
		Dictionary<string, object> loginDataDict = null;
		string friendID = string.Empty;
		for (int i = 0; i < friendList.Count; i++)
		{
			loginDataDict = (Dictionary<string, object>)friendList[i];
			friendID = JsonUtil.GetStringValue(loginDataDict, "friend_id");

			if(DataManager.Inst.PlayerData.ID == friendID)
			{
				DataManager.Inst.PlayerData.user_data.highscore_tour	= JsonUtil.GetIntValue(loginDataDict, "highscore_tour");
				DataManager.Inst.PlayerData.user_data.highscore_total 	= JsonUtil.GetIntValue(loginDataDict, "highscore_total");
				DataManager.Inst.PlayerData.user_data.highscore_last_tour = JsonUtil.GetIntValue(loginDataDict, "highscore_last_tour");
				DataManager.Inst.PlayerData.highscore_tour_cid			= JsonUtil.GetIntValue(loginDataDict, "highscore_tour_cid");
				DataManager.Inst.PlayerData.highscore_total_cid 			= JsonUtil.GetIntValue(loginDataDict, "highscore_total_cid");
				DataManager.Inst.PlayerData.highscore_last_tour_cid	= JsonUtil.GetIntValue(loginDataDict, "highscore_last_tour_cid");

			}

			foreach (FriendData data in m_PlayerData.AppFriendDict.Values)
			{
				if (data.ID == friendID)
				{
					// An unregistered value of exactly 1 flags the friend and stops there, so that
					// friend keeps its old scores.
					if (loginDataDict.ContainsKey("unregistered"))
					{
						int unre = JsonUtil.GetIntValue(loginDataDict, "unregistered");
						if(unre == 1 )
						{
							data.Unregisterd = true;
							break;
						}
					}

					data.highscore_tour = JsonUtil.GetIntValue(loginDataDict, "highscore_tour");
					data.highscore_tour_cid = JsonUtil.GetIntValue(loginDataDict, "highscore_tour_cid");
					data.highscore_total = JsonUtil.GetIntValue(loginDataDict, "highscore_total");
					data.highscore_total_cid = JsonUtil.GetIntValue(loginDataDict, "highscore_total_cid");
					data.highscore_last_tour = JsonUtil.GetIntValue(loginDataDict, "highscore_last_tour");
					data.highscore_last_tour_cid = JsonUtil.GetIntValue(loginDataDict, "highscore_last_tour_cid");
					data.highscore_last_tour_num = JsonUtil.GetIntValue(loginDataDict, "highscore_last_tour_num");
					// Here any value above zero counts as unregistered. For example, 2 falls
					// through the check above, its scores are read, and then it is flagged true on
					// this line.
					data.Unregisterd = JsonUtil.GetIntValue(loginDataDict, "unregistered") > 0;
					data.MsgBlocked = JsonUtil.GetIntValue(loginDataDict, "message_blocked") > 0;

					// Stamps the friend with the current local time in DateTime binary form.
					data.GiftUpdatedTime = DateTime.Now.ToBinary();

					break;
				}
			}
		}
	}

	private void ExtractCommonData(Dictionary<string, object> dataDict)
	{
		DataManager.Inst.DoJsonDeserializeFromAllSubject(dataDict);
	}
}

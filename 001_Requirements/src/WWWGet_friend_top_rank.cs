/*
 * Asks the server for the ranks of the top friends by last score. It sends at most the first three
 * IDs of m_PlayerData.GetSortFriendLastScoreList(). On success it stores the player's own rank and
 * writes each returned rank into the matching FriendData. That same array is also stored on the
 * player data. LastScoreFriendList is shared between MakeSendingPacket and ProcessResponse, so a
 * reply is matched against the array built for its own request.
 */
using UnityEngine;
using System.Security.Cryptography;
using System.Collections.Generic;
using Ionic.Zlib;


public class WWWGet_friend_top_rank : WWWProtocolBase
{

	/// <summary>
	/// Sent as user_id; the friend list itself comes from m_PlayerData.
	/// </summary>
	public string m_user_id;
	public PlayerData m_PlayerData;
	public Get_friend_top_rankCallBack m_CallBack;
	/// <summary>
	/// Set when the packet is built and read when the reply is processed.
	/// </summary>
	FriendData[] LastScoreFriendList;

	public WWWGet_friend_top_rank() : base()
	{
	}
	
	protected override void Awake()
	{
		base.Awake();

        setCategory("get_friend_top_rank#");
	}

	protected override WWWForm MakeSendingPacket()
	{
		makeCommomParameter();

		addParam("user_id", m_user_id);
		
		List<string> fbfriendids = new List<string>();
		LastScoreFriendList = m_PlayerData.GetSortFriendLastScoreList();
		// At most three IDs are sent. With five friends, count = min(5, 3) = 3 and indices 0 to 2
		// are used. With no friends an empty JSON array is sent.
		int count = Mathf.Min(LastScoreFriendList.Length, 3);
		for (int i = 0 ; i < count; i++)
		{
			fbfriendids.Add(LastScoreFriendList[i].ID);
		}
		
		
		string fbfriendJson = JsonUtil.JsonSerialize(fbfriendids);
        addParam("friend_ids", fbfriendJson);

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
		Get_friend_top_rankCBData cbData = new Get_friend_top_rankCBData();
		cbData.Result.Code    = JsonUtil.GetIntValue( resultDict, "code");
		cbData.Result.Message = "" + JsonUtil.GetStringValue( resultDict, "msg");
		if (cbData.Result.Code == 0)
		{
			object my_rank = null;
			if(dict.ContainsKey("my_rank"))
			{
				dict.TryGetValue("my_rank", out my_rank);
				// The my_rank object is made into a string-keyed dictionary by serializing it and
				// parsing it again.
				string my_rank_json = JsonUtil.JsonSerialize(my_rank);
				Dictionary<string,object> my_rankDic = JsonUtil.JsonDeserialize(my_rank_json);
				
				// RankLast changes only when rank is present; otherwise it keeps its previous
				// value.
				if(my_rankDic.ContainsKey("rank"))
				{
					m_PlayerData.RankLast = JsonUtil.GetIntValue(my_rankDic, "rank");
				}				
			}

			List<object> rankList = JsonUtil.GetListValue(dict, "top_rank_list");
			Dictionary<string,object> loginDataDict = null;
			// The whole sorted array is stored, not only the friends whose IDs were sent.
			m_PlayerData.FriendLastScoreArray = LastScoreFriendList;
			for (int i = 0 ; i < rankList.Count; i++)
			{
				loginDataDict = (Dictionary<string, object>)rankList[i];
				string user_id = JsonUtil.GetStringValue(loginDataDict, "user_id");

				// Every friend with a matching ID gets the rank, because there is no break.
				// Friends absent from top_rank_list keep their previous LastScoreRank.
				foreach (FriendData data in LastScoreFriendList)
				{
					if (data.ID == user_id)
					{
						data.LastScoreRank = JsonUtil.GetIntValue(loginDataDict, "rank");
					}
					
				}
			}
		}
		else
		{
			// The raw reply is logged before the error path runs.
			Debug.Log(www.text);
			ProcessServerError(cbData.Result);
			return;
		}
		
		m_CallBack(cbData);
    }
	
    protected override void ProcessWWWError(WWW www)
    {
		Get_friend_top_rankCBData cbData = new Get_friend_top_rankCBData();
        cbData.Result = m_NetworkMgr.ProcessWWWError(www);
        m_CallBack(cbData);
    }

    private void ProcessServerError(CommonCBData commonCBData)
    {
		Get_friend_top_rankCBData cbData = new Get_friend_top_rankCBData();
        cbData.Result = m_NetworkMgr.ProcessServerError(commonCBData);
        m_CallBack(cbData);
    }
}

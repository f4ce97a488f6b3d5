using System;
using System.Collections;
using UnityEngine;

/// <summary>
///  게임 서버 요청 하나. m_URL(api 주소) 뒤에 분류(setCategory)를 붙인 주소로 MakeSendingPacket 의 폼을 보낸다.
///  m_RequestTimeout 초 안에 끝나지 않거나 오류면 ProcessWWWError, 아니면 ProcessResponse. 그 뒤 컴포넌트를 지운다.
/// </summary>
public class WWWProtocolBase : MonoBehaviour
{
	public WWWNetworkManager m_NetworkMgr;
	public string m_URL;
	public float m_RequestTimeout;

	protected WWWForm _form;
	protected string m_ts;
	private string m_Category = string.Empty;

	protected virtual void Awake()
	{
		_form = new WWWForm();
	}

	protected void setCategory(string category)
	{
		m_Category = category;
	}

	// 모든 요청에 붙는 값: 요청 시각(값 감추기 키로도 쓴다)과 OS
	protected void makeCommomParameter()
	{
		m_ts = Global.Inst.ConvertToGameServerUnixTimestamp(DateTime.Now).ToString();
		addParam("ts", m_ts);
		addParam("os", Global.Inst.ostype);
	}

	protected void addParam(string key, string value)
	{
		_form.AddField(key, value);
	}

	protected void addParam(string key, int value)
	{
		_form.AddField(key, value);
	}

	protected virtual WWWForm MakeSendingPacket()
	{
		return _form;
	}

	protected virtual void ProcessResponse(WWW www)
	{
	}

	protected virtual void ProcessWWWError(WWW www)
	{
	}

	public void SendRequest()
	{
		StartCoroutine(Request(new WWW(m_URL + m_Category, MakeSendingPacket())));
	}

	private IEnumerator Request(WWW www)
	{
		float startTime = Time.realtimeSinceStartup;
		while (!www.isDone && Time.realtimeSinceStartup - startTime < m_RequestTimeout) {
			yield return null;
		}
		if (www.isDone && string.IsNullOrEmpty(www.error)) {
			ProcessResponse(www);
		} else {
			ProcessWWWError(www);
		}
		Destroy(this);
	}
}

using UnityEngine;

// 플러그인 결과를 로그로 남긴다
public static class ResultLogger
{
	public static void logObject(object result)
	{
		Debug.Log(result == null ? "null" : JsonUtil.JsonSerialize(result));
	}
}

/*
 * Thin wrappers over Unity's logger. Assertions only log an error with an "Assert failed:" prefix
 * and never throw, so execution continues after a failed check.
 */
using UnityEngine;

/// <summary>
///  로그와 검사 도우미
/// </summary>
public static class DebugUtils
{
	public static void Log(object message)
	{
		Debug.Log(message);
	}

	public static void AssertFail(object message)
	{
		Debug.LogError("Assert failed: " + message);
	}

	// 디버그 설정과 상관없이 항상 남긴다
	public static void AssertFailForcely(object message)
	{
		Debug.LogError("Assert failed: " + message);
	}

	public static void AssertTrue(bool condition, string message)
	{
		if (!condition)
		{
			AssertFail(message);
		}
	}

	public static void AssertNotNull(object obj, string message)
	{
		// The second test catches destroyed Unity objects, which equal null only through Unity's
		// overloaded comparison.
		if (obj == null || (obj is Object && (Object)obj == null))
		{
			AssertFail(message);
		}
	}
}

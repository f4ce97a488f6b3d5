/*
 * Tracks the track laid so far in one run. Each added section grows the running track length and
 * may record the length at which the last mode start, mode end, start edge or powerup happened, so
 * each Distance method returns how much track has been laid since that point. A history of section
 * descriptions lets callers count sections since the last end edge or since a given description.
 * Player distance is kept apart and is recomputed from the current section's path whenever a new
 * position is set.
 */
using System.Collections.Generic;
using UnityEngine;
using TrackSections;

/// <summary>
///  한 판의 진행 상태. 트랙 생성기와 조건(requirement)들이 읽는다.
///  거리 기록은 놓인 트랙 길이(totalTrackLength) 기준이고, distanceTravelled 는 플레이어가 달린 거리다.
/// </summary>
public class LevelContext
{
	public MainGame main;
	public float distanceTravelled;
	public float totalTrackLength;
	public DirectionalPoint3 lastTrackSectionEndPoint;

	private List<TrackSectionDescription> trackSectionHistory = new List<TrackSectionDescription>();
	private float lastModeStartTrackLength;
	private float lastModeEndTrackLength;
	private float lastPowerupTrackLength;
	private float lastStartEdgeTrackLength;
	/// <summary>
	/// The value -1 means no end edge has been placed yet, so GetTrackSectionCountSinceLastEndEdge
	/// returns the full history count.
	/// </summary>
	private int lastEndEdgeHistoryIndex = -1;

	public LevelContext(MainGame main, float distanceTravelled)
	{
		this.main = main;
		this.distanceTravelled = distanceTravelled;
		lastTrackSectionEndPoint = new DirectionalPoint3(Vector3.zero, Quaternion.identity);
	}

	/// <summary>
	/// Start-type marks are recorded before this section's length is added, so the distance since a
	/// mode start includes the start section itself. For example, at total 100 a 20-long modeStart
	/// section records 100, the total becomes 120, and DistanceFromLastModeStart returns 20.
	/// </summary>
	public void AddTrackSectionDescriptionToHistory(TrackSection trackSection)
	{
		TrackSectionDescription description = trackSection.trackSectionDescription;
		if (description.modeStart) {
			lastModeStartTrackLength = totalTrackLength;
		}
		if (description.hasStartEdge) {
			lastStartEdgeTrackLength = totalTrackLength;
		}
		if (description.hasEndEdge) {
			lastEndEdgeHistoryIndex = trackSectionHistory.Count;
		}
		if (trackSection.ContainsPowerup()) {
			lastPowerupTrackLength = totalTrackLength;
		}
		trackSectionHistory.Add(description);
		totalTrackLength += trackSection.GetPathLength();
		// 모드는 끝 구간이 끝나는 곳에서 끝난다
		if (description.modeEnd) {
			lastModeEndTrackLength = totalTrackLength;
		}
		lastTrackSectionEndPoint = trackSection.endPoint;
	}

	public float DistanceFromLastModeStart()
	{
		return totalTrackLength - lastModeStartTrackLength;
	}

	public float DistanceFromLastModeEnd()
	{
		return totalTrackLength - lastModeEndTrackLength;
	}

	public float DistanceFromLastPowerup()
	{
		return totalTrackLength - lastPowerupTrackLength;
	}

	public float DistanceFromLastStartEdge()
	{
		return totalTrackLength - lastStartEdgeTrackLength;
	}

	public int GetTrackSectionCountSinceLastEndEdge()
	{
		// For example, five sections with the end edge at index 2 give 5 - 1 - 2 = 2 sections
		// placed after it.
		return trackSectionHistory.Count - 1 - lastEndEdgeHistoryIndex;
	}

	public TrackSectionDescription GetLastTrackSectionDescription()
	{
		if (trackSectionHistory.Count == 0) {
			return null;
		}
		return trackSectionHistory[trackSectionHistory.Count - 1];
	}

	// 한 번도 나오지 않았으면 지금까지 놓인 구간 수
	public int GetTrackSectionCountSinceTrackSectionDescription(TrackSectionDescription trackSectionDescription)
	{
		int index = trackSectionHistory.LastIndexOf(trackSectionDescription);
		return trackSectionHistory.Count - 1 - index;
	}

	public int GetTrackSectionHistoryLength()
	{
		return trackSectionHistory.Count;
	}

	public float GetLevelHeight()
	{
		return lastTrackSectionEndPoint.position.y;
	}

	public MonsterController GetPlayerController()
	{
		return main.playerController;
	}

	public LocalPlayer GetLocalPlayer()
	{
		return MainController.instance.localPlayer;
	}

	// 달린 거리는 지금 구간의 경로를 따라 잰다 (앞 구간들의 길이 + 이 구간에서 간 만큼). 순간이동도 경로 위 위치로 다시 잰다
	public void ResetPlayerPositionOnTrackPath(Vector3 position)
	{
		SetNewPlayerPosition(position);
	}

	public void SetNewPlayerPosition(Vector3 position)
	{
		distanceTravelled = main.currentTrackSection.GetTotalDistanceTravelled(position);
	}
}

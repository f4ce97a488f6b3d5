/*
 * Ranking list kinds: best is 0, friend is 1, None is -1.
 */
using UnityEngine;

public enum RankType
{
	None = -1,

	best,
	friend
}

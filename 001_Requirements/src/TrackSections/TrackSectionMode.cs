/*
 * Track section modes: Normal is 0, Sliding is 1.
 */
using UnityEngine;

namespace TrackSections
{
	public enum TrackSectionMode
	{
		Normal,
		Sliding
	}
}

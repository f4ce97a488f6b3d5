/*
 * Medal icon ids 1 to 3, matching the number in each name.
 */
using UnityEngine;


public enum RankIcon
{
	Main_img_medal1 = 1,
	Main_img_medal2 = 2,
	Main_img_medal3 = 3,
}

/*
 * Maps character icon names to ids in the 2000s; values skip some numbers and do not follow name
 * order, e.g. Character10 is 2090 while Character04 is 2011.
 */
using UnityEngine;

public enum CharIcon
{

	Main_Img_Character08 = 2001,
	Main_Img_Character03 = 2002,
	Main_Img_Character01 = 2003,
	Main_Img_Character00 = 2004,
	Main_Img_Character09 = 2007,
	Main_Img_Character05 = 2008,
	Main_Img_Character02 = 2009,
	Main_Img_Character10 = 2090,
	Main_Img_Character11 = 2091,
	Main_Img_Character12 = 2092,
	Main_Img_Character04 = 2011,
	Main_Img_Character14 = 2093,
	Main_Img_Character13 = 2094,
	Main_Img_Character15 = 2095,
	Main_Img_Character06 = 2014,
	Main_Img_Character07 = 2006,
}

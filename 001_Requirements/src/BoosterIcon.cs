/// <summary>
/// Maps booster shop icon names to ids 9001 through 9014, each value one more than the previous.
/// </summary>
public enum BoosterIcon
{
	Shop_img_item_invincibility = 9001,
	Shop_img_item_speed = 9002,
	Shop_img_max = 9003,
	Shop_img_speedup = 9004,
	Shop_img_time = 9005,
	Shop_img_item_rocket = 9006,
	Shop_img_item_bonus = 9007,
	Shop_img_onejump = 9008,
	Shop_img_heart = 9009,
	Shop_img_item_minime = 9010,
	Shop_img_tokenup = 9011,
	Shop_img_fishup = 9012,
	Shop_img_sliding = 9013,
	Shop_img_jumpup = 9014,
}

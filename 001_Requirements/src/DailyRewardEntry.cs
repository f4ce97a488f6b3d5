/*
 * Fills one day's reward cell from the player's setup data at index daysFromToday, which
 * DailyRewardMenu sets before Start runs. Coins are always shown. The golds label and the Item2
 * child appear only when that day's gold amount is above zero, and Item appears whenever it
 * exists.
 */
using UnityEngine;

public class DailyRewardEntry : MenuElement
{
	public const int lastDay = 5;
	
	public UILabel coinLabel;
	public UILabel goldLabel;	
	public UILabel dayLabel;	
	
	public DailyRewardDescription dailyRewardDescription;
	public int daysFromToday;
	
	public DailyRewardMenu dailyRewardMenu;
	
	public override void Start()
	{
		base.Start();

		coinLabel.text = "x " + DataManager.Inst.PlayerData.setup_data.daily_reward_coin_amount[daysFromToday].ToString();

		GameObject entryGoldsObject = transform.FindChild("golds") != null ? transform.FindChild("golds").gameObject : null;
		GameObject itemGameObject = transform.FindChild("Item") != null ? transform.FindChild("Item").gameObject : null;
		GameObject itemGameObject2 = transform.FindChild("Item2") != null ? transform.FindChild("Item2").gameObject : null;
		
		int gold_amount = 0;
		if (entryGoldsObject != null)
		{
			gold_amount = DataManager.Inst.PlayerData.setup_data.daily_reward_gold_amount[daysFromToday];
			
			if( gold_amount > 0 )
			{
				entryGoldsObject.SetActive( true );
				UILabel entryGoldsLabel = entryGoldsObject.GetComponent<UILabel>();
				entryGoldsLabel.text = gold_amount.ToString();
			}
		}

		if( itemGameObject2 != null && gold_amount > 0 )
		{
			itemGameObject2.SetActive( true );
		}

		if (itemGameObject != null)
		{
			itemGameObject.SetActive( true );
		}
		
		if (dayLabel != null)
		{
			// The count replacement is set before the Day key is looked up, so index 0 shows day
			// 1.
			Utils.LocalizationUtils.SetReplacementText("count", (daysFromToday + 1).ToString());

			dayLabel.text = Utils.LocalizationUtils.Get("Day");
		}
	}
	
	public void OnClick()
	{
	}
}

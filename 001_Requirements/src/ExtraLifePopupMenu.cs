/*
 * Popup offering an extra life during play. Awake parses the description id string and looks up
 * the description. Each enable shows the floored in-game score and the current cost, which depends
 * on how many extra lives have been used.
 */
using UnityEngine;

public class ExtraLifePopupMenu : PurchaseMenuBase
{
	
	public string inGameExtraLifeDescriptionId;
	
	public UILabel costLabel;
	public UILabel curScoreLabel;
	public Powerups.IngameExtraLifePowerupDescription inGameExtraLifeDescription;

	private void Awake()
	{
		inGameExtraLifeDescription = DescriptionDatabase.FindDescription<Powerups.IngameExtraLifePowerupDescription>( int.Parse(inGameExtraLifeDescriptionId) );
	}

	private void OnEnable()
	{
		costLabel.text = GetCost().ToString();
		curScoreLabel.text = "" + Mathf.FloorToInt(MainGame.instance.ingameScore) ;	
	}

	public int GetCost()
	{
		return inGameExtraLifeDescription.GetCost(MainGame.instance.extraLifeUsed);
	}
}

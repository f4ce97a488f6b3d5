/*
 * Closes the extra-life popup without buying and calls the same completion hook as a successful
 * purchase.
 */
using UnityEngine;

public class ExtraLifePopupMenuCancelButton : MenuElement
{
	private void OnClick()
	{		
		menuBase.Deactivate();
		MainGame.instance.OnExtraLifePopupCompleted();	
	}
}

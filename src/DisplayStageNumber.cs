/*
 * On enable, shows the current level's number as one of ten number sprites, mapping the global
 * level index into the range 1 to 10.
 */
using UnityEngine;

public class DisplayStageNumber : MonoBehaviour 
{
	public tk2dSprite Number;
	private void OnEnable()
	{
		int modifiedValue = RueGlobal.GetValue(GlobalIntTag.CurrentlyPlayingLevel);
		// Subtracts 10 until the value is at most 10: 23 becomes 13, then 3, and 20 becomes 10
		// rather than 0. Values of 0 or below match no case, so the sprite stays as it was.
		while(modifiedValue > 10)
		{
			modifiedValue -= 10;
		}
		
		switch(modifiedValue)
		{
			case 1:
				Number.SetSprite("level_selection_numbers_1");
				break;
			case 2:
				Number.SetSprite("level_selection_numbers_2");
				break;
			case 3:
				Number.SetSprite("level_selection_numbers_3");
				break;
			case 4:
				Number.SetSprite("level_selection_numbers_4");
				break;
			case 5:
				Number.SetSprite("level_selection_numbers_5");
				break;
			case 6:
				Number.SetSprite("level_selection_numbers_6");
				break;
			case 7:
				Number.SetSprite("level_selection_numbers_7");
				break;
			case 8:
				Number.SetSprite("level_selection_numbers_8");
				break;
			case 9:
				Number.SetSprite("level_selection_numbers_9");
				break;
			case 10:
				Number.SetSprite("level_selection_numbers_10");
				break;
		}
	}
}

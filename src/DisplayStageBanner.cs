/*
 * On enable, shows the banner sprite named after the current stage; for example, stage 2 gives
 * "pause_stage2title".
 */
using UnityEngine;

public class DisplayStageBanner : MonoBehaviour
{
	public int Stage;
	public tk2dSprite Banner;
	
	private void OnEnable()
	{
		Stage = RueGlobal.GetValue(GlobalIntTag.CurrentPlayingStage);
		Banner.SetSprite("pause_stage" + Stage.ToString() + "title");
	}
}

/*
 * Enumerates the screens and states the game can be in.
 */
using UnityEngine;

public enum AJGameState{
	IN_TITLE_SCREEN,
	IN_LEVEL_SELECT_SCREEN,
	IN_GAME_SCREEN,
	IN_OPTIONS_SCREEN,
	IN_END_GAME_SCREEN,
	IN_LEADERBOARDS,
	IN_APP_PURCHASE_SCREEN

}

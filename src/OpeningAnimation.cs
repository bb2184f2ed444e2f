/*
 * Enums for action variants and the effects an opening scene may use.
 */
using UnityEngine;

public enum ActionType
{
	ACTION_ITEM,
	ACTION_START_300,
	ACTION_START_500,
	ACTION_START_1000,
	ACTION_START_2000,
	ACTION_END_300,
	ACTION_END_1000,
}

public enum OpeningSceneEffect
{
	NONE,
	SCROLL_UP,
	BLINK,
	ROTATION,
}

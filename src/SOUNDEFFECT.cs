/*
 * Identifiers of the sound effects passed to AudioManager.PlayEffect.
 */
using UnityEngine;

public enum SOUNDEFFECT
{
	UITAP,
	VICTORY,
	FAILED,
	STARHIT,
	COUNTDOWN
}

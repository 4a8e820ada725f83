/*
 * Resource path constants for buff effect, effect and sound assets.
 */
using UnityEngine;

public class K_PubType
{
	public const string BuffEffectPath = "Effect/Buff/Prefab";
	public const string EffectPath = "Effect/Prefab";
	public const string AudioPath = "Sound";
}

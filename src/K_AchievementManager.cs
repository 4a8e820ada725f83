/*
 * Looks up achievement data by using the enum's integer value as an index into a static array.
 */
using UnityEngine;

public class K_AchievementManager
{
	private static K_AchievementData[] arr = new K_AchievementData[] {};
	public static K_AchievementData GetData(K_eAchievement value)
	{
		// The enum value must equal an array position, because a value outside the array throws
		// IndexOutOfRangeException.
		return arr[(int)value];
	}
	public static int GetValue(K_eAchievement value)
	{
		return arr[(int)value].value;
	}
	public static string GetId(K_eAchievement value)
	{
		return arr[(int)value].id;
	}
}

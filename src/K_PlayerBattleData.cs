/*
 * Stores the static instance as JSON in PlayerPrefs under a single key. Load replaces that
 * instance and falls back to a new object when parsing yields null.
 */
using UnityEngine;

[System.Serializable]
public class K_PlayerBattleData 
{
	public static K_PlayerBattleData instance = new K_PlayerBattleData();

	public void Save()
	{
		// Serializes the static instance, not the object this method was called on.
		var jsonData = JsonUtility.ToJson (instance);
		PlayerPrefs.SetString ("PlayerBattleData", jsonData);
	}

	public void Load()
	{
		var jsonData = PlayerPrefs.GetString("PlayerBattleData");
		instance = JsonUtility.FromJson<K_PlayerBattleData>(jsonData);
		if (instance == null)
		{
			instance = new K_PlayerBattleData();
		}
	}


}

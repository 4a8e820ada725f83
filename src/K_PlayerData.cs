/*
 * Keeps shared player data in a static instance: the last save time and the best record for the
 * stage mode. RecordSave keeps the best result, ranked first by finish count and then by floored
 * time. When the result improves, it saves through K_ClientData and posts the finish count to a
 * leaderboard.
 */
using UnityEngine;
using System;

[System.Serializable]
public class K_PlayerData {

	//************************************************
	// 共用的資料
	//************************************************
	public static K_PlayerData instance = new K_PlayerData();

	public string saveDateTime;

	//--闖關遊戲--
	public int recordFinish;
	public double recordTime;

	public void SetPlayerData(K_PlayerData value)
	{
		// Replaces the static instance, not the object the call is made on.
		instance = value;
	}

	public void InitialPlayerData()
	{
		instance = new K_PlayerData();
	}
		
	/// <summary>
	/// Returns an array of exactly size elements. A null input gives a default-filled array, a
	/// shorter one is padded with defaults, and a longer one is cut. An array of the right length
	/// is returned as it is; for example, length 3 with size 5 keeps three values followed by two
	/// defaults.
	/// </summary>
	static T[] SaveArray<T>(T[] list, int size)
	{
		if (list == null)
		{
			return new T[size];
		}
		else if (list.Length < size)
		{
			var copy = new T[size];
			for (int i = 0; i < list.Length; i++)
			{
				copy [i] = list [i];
			}
			return copy;
		}
		else if (list.Length > size)
		{
			var copy = new T[size];
			//有大於size的東西要刪除
			for (int i = 0; i < list.Length; i++)
			{
				if (i < copy.Length)
				{
					copy [i] = list [i];
				}
				else
				{
					break;
				}
			}
			return copy;
		}
		else
		{
			return list;
		}
	}

	public void InitialData()
	{
	}

	public bool RecordSave(int finish, double time)
	{
		bool isSave = false;
		//把time變成整數，因為gpg提供string leader的排行只支援整數
		time = System.Math.Floor(time);
		if (finish > recordFinish)
		{
			recordFinish = finish;
			recordTime = time;
			isSave = true;
		}
		else if (finish == recordFinish)
		{
			// On equal finish counts the larger time wins, so a stored 5/30 is replaced by 5/40.
			if (time > recordTime)
			{
				recordTime = time;
				isSave = true;
			}
		}
		if (isSave)
		{
			K_ClientData.instance.Save();
			// An improvement with zero finishes is saved locally but not posted to the
			// leaderboard.
			if (finish > 0)
			{
				K_GPGController.Leaderboard(Bounce100.leaderboard_bounce100, finish);
			}
			return true;
		}
		else
		{
			return false;
		}
	}


}

/*
 * Runs a save/load panel that ends in a cloud save or cloud load. OnGameDataBtn records the choice
 * in mIsSave and shows a confirm dialog. A yes answer shows a progress panel and starts the cloud
 * save or load. GameDataOKFinished then closes that panel and reports success. Every step reads
 * the same mIsSave, so each step must follow the OnGameDataBtn call that chose the mode.
 */
using UnityEngine;
using UnityEngine.UI;

public class K_AccountCtrl : MonoBehaviour 
{

	/// <summary>
	/// Set in Awake, so whichever instance woke last is the one other code reaches.
	/// </summary>
	public static K_AccountCtrl instance;

	public GameObject panel;
	//***********************
	public GameObject loginPanel;

	//***********************
	public GameObject gameDataConfirm;
	public Text gameDataConfirmContentText;

	public GameObject gameDataRun;
	public Text gameDataRunContentText;

	//***********************
	public GameObject messagePanel;
	public Text messageContentText;

	//***********************
	public Text saveDateTimeText;

	bool mIsSave;

	void Awake()
	{
		instance = this;
	}

	public void OnGameDataBtn(bool value)
	{
		K_LoginAudioManager.Play (eLoginAudio.OtherBtn);
		// The flag stays set until the next OnGameDataBtn, because the confirm, progress and
		// finish steps all read it.
		mIsSave = value;
		if (value)
		{
			LanguageThis.SetLanguageZaltaRexText (gameDataConfirmContentText, "SaveConfirm", 1);
		}
		else
		{
			LanguageThis.SetLanguageZaltaRexText (gameDataConfirmContentText, "LoadConfirm", 2);
		}
		gameDataConfirm.SetActive (true);
	}

	public void OnGameDataConfirmYesBtn()
	{
		K_LoginAudioManager.Play (eLoginAudio.OtherBtn);
		gameDataConfirm.SetActive (false);

		GameDataRun ();
		if (mIsSave)
		{
			// The timestamp is set before SaveToCloud runs, so it is on K_PlayerData at save time
			// and UpdateDateTimeText can show it afterwards.
			K_PlayerData.instance.saveDateTime = System.DateTime.Now.ToString();
			K_GPGCloudSaveSystem.Instance.SaveToCloud ();
		}
		else
		{
			K_GPGCloudSaveSystem.Instance.LoadFromCloud ();
		}
	}
	public void OnGameDataConfirmCancelBtn()
	{
		K_LoginAudioManager.Play (eLoginAudio.OtherBtn);
		gameDataConfirm.SetActive (false);
	}

	void GameDataRun()
	{
		if (mIsSave)
		{
			LanguageThis.SetLanguageZaltaRexText (gameDataRunContentText, "Save", 3);
		}
		else
		{
			LanguageThis.SetLanguageZaltaRexText (gameDataRunContentText, "Load", 4);
		}
		gameDataRun.SetActive (true);
	}
	/// <summary>
	/// Public and never called from this class, so it must follow OnGameDataConfirmYesBtn for its
	/// message to match the action that actually ran.
	/// </summary>
	public void GameDataOKFinished()
	{
		if (mIsSave)
		{
			SetMessage (LanguageController.GetText("SaveOK", 5));
		}
		else
		{
			SetMessage (LanguageController.GetText("LoadOK", 6));
		}
		UpdateDateTimeText ();

		gameDataRun.SetActive (false);
	}

	void SetMessage(string content)
	{
		messageContentText.text = content;
		messagePanel.SetActive (true);
	}
	public void OnMessageOKBtn()
	{
		K_LoginAudioManager.Play (eLoginAudio.OtherBtn);
		messagePanel.SetActive (false);
	}

	public void SetPanelActive(bool value)
	{
		K_LoginAudioManager.Play (eLoginAudio.OtherBtn);
		panel.SetActive (value);
		UpdateDateTimeText ();
	}
	void UpdateDateTimeText()
	{
		// A null or empty timestamp means no save has been recorded, so a different localized text
		// is shown instead of a date.
		if (string.IsNullOrEmpty (K_PlayerData.instance.saveDateTime))
		{
			saveDateTimeText.text = LanguageController.GetText ("SaveDateTimeNot", 9);
		}
		else
		{
			saveDateTimeText.text = LanguageController.GetText ("SaveDateTime", 8) + "\n" + K_PlayerData.instance.saveDateTime;
		}
			
	}
}

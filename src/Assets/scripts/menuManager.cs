/*
 * Runs the main menu. Two flags, isQuit and isSetting, track which dialog is open, so Escape
 * closes an open dialog first and calls Will_ToAndroid.ExitGame only when neither is shown.
 * Buttons open and close the settings and quit dialogs, load the modes scene or quit the
 * application.
 */
using UnityEngine;

public class menuManager : MonoBehaviour {

	public GameObject closeDialog,settingDialog;
	public bool isQuit,isSetting;

	void Awake(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1f;
	}

	void Start () {
				isSetting = false;
				isQuit = false;
	}
	
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
						// The quit dialog is checked before settings, and the settings branch does
						// not check the scene name.
						if (Application.loadedLevelName == "MainMenu" && !isQuit && !isSetting) {
				                  print("closeeeeeeeeeee");
                          Will_ToAndroid.ExitGame();

            }else if (Application.loadedLevelName == "MainMenu" && isQuit) {
								
								closeDialog.SetActive (false);
								isQuit = false;
						} else if (isSetting && !isQuit) {
								settingDialog.SetActive (false);
								isSetting = false;				
								Time.timeScale = 1f;
						}
				}
	}

	public void Play(){
		Application.LoadLevel("modes");
	}

	public void Share(){
	}

	public void More(){
      Will_ToAndroid.ExitGame();
	}

	public void Setting(){
		isSetting = true;
		settingDialog.SetActive(true);
	}

	public void SettingBack(){
		isSetting = false;
		settingDialog.SetActive (false);
		Time.timeScale = 1f;
		Debug.Log("返回主界面展示广告");
    Will_ToAndroid.ShowAd();
	}

	public void Exit(){
		closeDialog.SetActive (true);
		isQuit = true;
		if (PlayerPrefs.GetInt ("RemoveAdS") == 0) {
            Will_ToAndroid.ShowAd();
		}
	}

	public void Yes(){
		Application.Quit ();
	}

	public void No(){
		isQuit = false;
		closeDialog.SetActive (false);
	}

}

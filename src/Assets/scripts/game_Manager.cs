/*
 * Runs one level's state. The level starts frozen at time scale 0 behind a description panel until
 * levelDescriptionOK unfreezes it, and after that Escape toggles a pause dialog. LevelComplete
 * freezes time and writes the PlayerPrefs unlock flag that the level-selection screens read, while
 * LevelFailed freezes time after a delay.
 */
using UnityEngine;
using UnityEngine.UI;


public class game_Manager: MonoBehaviour {

	public GameObject mainCanvas,pauseDialog,levelCompletePanel,levelFailedPanel,levelDescriptionPanel,timer;
	public int totalObjects;
	public GameObject totalScore,HighestScore;
	int levelReward;
	int objectsDropped;
	bool isLevelComplete,isLevelFailed,ispause,islevelDiscription,levelFailedAd;

	public int totalCheckPoints;
	public Text t_CheckPoints,remainingCheckPoints;
	
	void Awake(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Time stays frozen until the player dismisses the description panel through
		// levelDescriptionOK.
		Time.timeScale=0f;
	}

	void Start () {
    Will_ToAndroid.ShowAd();


			isLevelComplete = isLevelFailed = ispause =  levelFailedAd = false;
			islevelDiscription = true;

			t_CheckPoints.text=totalCheckPoints.ToString();
			remainingCheckPoints.text=totalCheckPoints.ToString();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(ispause){
				Resume();
			}
			else if(!ispause && !islevelDiscription){
				Pause();
			}
		}
	}

	public void Pause(){
			if(!islevelDiscription){
					Will_ToAndroid.ShowVudioAD();
					// The dialog opens only while time is running, so calling Pause when time is
					// already frozen, for example after a level ends, just keeps the time scale at
					// 0.
					if(Time.timeScale == 1f){
						pauseDialog.SetActive(true);
						ispause = true;
					}
					Time.timeScale=0f;
			}
	}

	public void Resume(){
			Time.timeScale=1f;
			pauseDialog.SetActive(false);
			ispause=false;
	}

	public void LevelComplete(){
		if(!isLevelComplete){
			isLevelComplete=true;
		}
		mainCanvas.SetActive(false);
		Time.timeScale=0f;
		levelCompletePanel.SetActive(true);
		// The unlock key comes from the scene name: finishing level3 sets level4 to 1, which
		// enables Next in the selection screen. Finishing level5 or any scene not listed here
		// unlocks nothing.
		if(Application.loadedLevelName=="level1"){
			PlayerPrefs.SetInt("level2",1);
		}
		else if(Application.loadedLevelName=="level2"){
			PlayerPrefs.SetInt("level3",1);
		}
		else if(Application.loadedLevelName=="level3"){
			PlayerPrefs.SetInt("level4",1);
		}
		else if(Application.loadedLevelName=="level4"){
			PlayerPrefs.SetInt("level5",1);
		}
		else if(Application.loadedLevelName=="level1Survival"){
			PlayerPrefs.SetInt("level2Survival",1);
		}
		else if(Application.loadedLevelName=="level2Survival"){
			PlayerPrefs.SetInt("level3Survival",1);
		}
		else if(Application.loadedLevelName=="level3Survival"){
			PlayerPrefs.SetInt("level4Survival",1);
		}
		else if(Application.loadedLevelName=="level4Survival"){
			PlayerPrefs.SetInt("level5Survival",1);
		}
    Will_ToAndroid.ShowAd();
	}

	public void LevelFailed(){
		mainCanvas.SetActive(false);
		levelFailedPanel.SetActive(true);
		if(!isLevelFailed){
			Will_ToAndroid.ShowAd();
			isLevelFailed=true;
		}
		// Invoke counts scaled time, so this freeze fires only while time is still moving.
		Invoke("failinvoke",1.5f);
	}

	void failinvoke(){
		Time.timeScale=0f;
	}

	public void Home(){
       Will_ToAndroid.ShowAd();
		Application.LoadLevel("MainMenu");
	}

	public void Reload(){
		Application.LoadLevel(Application.loadedLevel);
	}

	public void PlayNextLevel(){
		Application.LoadLevel("levelSelectionTimeTrial");
	}

	public void PlayNextLevelSurvival(){
		Application.LoadLevel("levelSelectionSurvival");
	}

	public void levelDescriptionOK(){
			Time.timeScale=1;
			mainCanvas.SetActive(true);
			levelDescriptionPanel.SetActive(false);
			islevelDiscription = false;
	}

	/// <summary>
	/// totalCheckPoints itself is decremented, so only remainingCheckPoints changes and
	/// t_CheckPoints keeps the starting count set in Start.
	/// </summary>
	public void updateCheckPointsCounter(){
			totalCheckPoints--;
			remainingCheckPoints.text=totalCheckPoints.ToString();
	}
}

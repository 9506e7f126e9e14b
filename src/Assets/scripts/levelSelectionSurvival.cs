/*
 * Lets the player pick one of five survival scenes, level1Survival to level5Survival. SelectScene
 * stores the name, highlights its button, and shows the Next button or the locked button based on
 * the matching PlayerPrefs flag set by game_Manager.LevelComplete; level1Survival is always open.
 * DisplayLoading shows a loading image and loads the stored scene after four seconds, and Back
 * returns to the modes scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class levelSelectionSurvival : MonoBehaviour {

	string CurrentLevel;
	public Button level1, level2,level3,level4,level5;
	public Sprite selected,UnSelected;
	public GameObject lockedButton, NextButton;
	public Image LoadingDialogue;

	void Awake(){
		Time.timeScale=1f;
		// This is the default selection, so DisplayLoading without a prior pick loads
		// level1Survival.
		CurrentLevel="level1Survival";
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			// The scene-name check stops Escape from leaving to MainMenu when this component sits
			// in any other scene.
			if (Application.loadedLevelName == "levelSelectionSurvival") {
				Application.LoadLevel("MainMenu");
			}
		}
	}

	public void SelectScene(string nam){
		CurrentLevel=nam;
		if(CurrentLevel=="level1Survival"){
			level1.image.sprite=selected;
			level2.image.sprite=UnSelected;
			level3.image.sprite=UnSelected;
			level4.image.sprite=UnSelected;
			level5.image.sprite=UnSelected;
			NextButton.SetActive(true);
			lockedButton.SetActive(false);
		}
		else if(CurrentLevel=="level2Survival"){
			// A missing key reads as 0, so the level stays locked until its flag is exactly 1.
			if(PlayerPrefs.GetInt("level2Survival")!=1){
				NextButton.SetActive(false);
				lockedButton.SetActive(true);
			}
			else{
				NextButton.SetActive(true);
				lockedButton.SetActive(false);
			}
			level1.image.sprite=UnSelected;
			level2.image.sprite=selected;
			level3.image.sprite=UnSelected;
			level4.image.sprite=UnSelected;
			level5.image.sprite=UnSelected;
		}
		else if(CurrentLevel=="level3Survival"){
			if(PlayerPrefs.GetInt("level3Survival")!=1){
				NextButton.SetActive(false);
				lockedButton.SetActive(true);
			}
			else{
				NextButton.SetActive(true);
				lockedButton.SetActive(false);
			}
			level1.image.sprite=UnSelected;
			level2.image.sprite=UnSelected;
			level3.image.sprite=selected;
			level4.image.sprite=UnSelected;
			level5.image.sprite=UnSelected;
		}
		else if(CurrentLevel=="level4Survival"){
			if(PlayerPrefs.GetInt("level4Survival")!=1){
				NextButton.SetActive(false);
				lockedButton.SetActive(true);
			}
			else{
				NextButton.SetActive(true);
				lockedButton.SetActive(false);
			}
			level1.image.sprite=UnSelected;
			level2.image.sprite=UnSelected;
			level3.image.sprite=UnSelected;
			level4.image.sprite=selected;
			level5.image.sprite=UnSelected;
		}
		else if(CurrentLevel=="level5Survival"){
			if(PlayerPrefs.GetInt("level5Survival")!=1){
				NextButton.SetActive(false);
				lockedButton.SetActive(true);
			}
			else{
				NextButton.SetActive(true);
				lockedButton.SetActive(false);
			}
			level1.image.sprite=UnSelected;
			level2.image.sprite=UnSelected;
			level3.image.sprite=UnSelected;
			level4.image.sprite=UnSelected;
			level5.image.sprite=selected;
		}
	}

	public void DisplayLoading(){
		LoadingDialogue.gameObject.SetActive(true);
		Invoke("LoadLevel",4f);
		// Set in the same call because Invoke counts scaled time; at time scale 0 the delayed load
		// would never fire.
		Time.timeScale=1f;
		if(PlayerPrefs.GetInt("RemoveAdS")==0){
		}
	}
	
	public void LoadLevel(){
		Application.LoadLevel(CurrentLevel);
	}
	
	public void Back(){
		Application.LoadLevel("modes");
	}
}

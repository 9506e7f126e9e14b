/*
 * Stores separate music and sound on/off choices in PlayerPrefs as the strings "ON" and "OFF", and
 * mirrors each choice on a button sprite and an AudioSource mute flag. Awake fills in missing keys
 * and applies the stored state, and the two button handlers each flip one choice and apply it
 * again.
 */
using UnityEngine;
using UnityEngine.UI;

public class audio : MonoBehaviour {

	public Button soundButton,musicButton;
	public Sprite SoundOn,SoundOff,MusicOn,MusicOff;
	public AudioSource MusicAudio,SoundAudio;

	void Awake (){
		// Defaults are written before the reads below, so on a first run both checks find "ON".
		if (!PlayerPrefs.HasKey ("MusicStatus")){
			PlayerPrefs.SetString("MusicStatus","ON");
		}

		if(!PlayerPrefs.HasKey ("SoundStatus")){
			PlayerPrefs.SetString("SoundStatus","ON");
		}
		
		if(PlayerPrefs.GetString("MusicStatus")=="ON"){
			musicButton.image.sprite=MusicOn;
			MusicAudio.mute=false;
		}
		else if(PlayerPrefs.GetString("MusicStatus")=="OFF"){
			musicButton.image.sprite=MusicOff;
			MusicAudio.mute=true;
		}

		if(PlayerPrefs.GetString("SoundStatus")=="ON"){
			soundButton.image.sprite=SoundOn;
			SoundAudio.mute=false;
		}
		else if(PlayerPrefs.GetString("SoundStatus")=="OFF"){
			soundButton.image.sprite=SoundOff;
			SoundAudio.mute=true;
		}
	}

	/// <summary>
	/// The new state comes from the stored string: "ON" becomes "OFF" with the source muted, and
	/// the reverse; a stored value that is neither leaves everything as it is.
	/// </summary>
	public void MusicChange() {
		if(PlayerPrefs.GetString("MusicStatus")=="ON") {
			PlayerPrefs.SetString("MusicStatus","OFF");
			musicButton.image.sprite=MusicOff;
			MusicAudio.mute=true;
		}
		else if(PlayerPrefs.GetString("MusicStatus")=="OFF") {
			PlayerPrefs.SetString("MusicStatus","ON");
			musicButton.image.sprite=MusicOn;
			MusicAudio.mute = false;
		}
	}

	public void SoundChange() {
		if(PlayerPrefs.GetString("SoundStatus")=="ON") {
			PlayerPrefs.SetString("SoundStatus","OFF");
			soundButton.image.sprite=SoundOff;
			SoundAudio.mute=true;
		}
		else if(PlayerPrefs.GetString("SoundStatus")=="OFF") {
			PlayerPrefs.SetString("SoundStatus","ON");
			soundButton.image.sprite=SoundOn;
			SoundAudio.mute=false;
		}
	}
}

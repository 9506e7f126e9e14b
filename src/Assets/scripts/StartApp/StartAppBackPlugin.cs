using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour {
		
	// Use this for initialization
	void Start () {



			StartAppWrapper.loadAd();
	}
	
	// Update is called once per frame
	void Update () {
			if (Input.GetKeyUp (KeyCode.Escape))
			{
					// Quit only when the ad plugin reports it did not consume the back press.
					bool handled = StartAppWrapper.onBackPressed(gameObject.name);
					if (!handled)
							exit();
			}
	}
	
	void exit(){
			Application.Quit();

	}

		
}

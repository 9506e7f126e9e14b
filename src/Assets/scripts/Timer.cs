// The level's time limit: counts down once shown, and fails the level when no time is left.
using UnityEngine;

public class Timer : MonoBehaviour {

	public float RemainingTime;
	public GameObject game_manager;

	void Update () {
		// The guard makes LevelFailed happen once. A time at or below zero never counts.
		if(RemainingTime>0){
			RemainingTime-=Time.deltaTime;
			if(RemainingTime<=0){
				game_manager.GetComponent<game_Manager>().LevelFailed();
			}
		}
	}
}

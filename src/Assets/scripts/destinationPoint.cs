/*
 * Completes the level when a Player-tagged collider is still inside this trigger two seconds after
 * entering and the Timer still has time left.
 */
using UnityEngine;

public class destinationPoint : MonoBehaviour {

	public GameObject t,game_manager;
	public bool isTriggered;

	void Start () {

	}

	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
				if(other.gameObject.tag=="Player"){
						isTriggered=true;
						Invoke("LevelComplete",2f);
				}
	}

	/// <summary>
	/// Any collider leaving clears the flag, not only the Player.
	/// </summary>
	void OnTriggerExit(Collider other){
			isTriggered=false;
	}

	void LevelComplete(){
			if(isTriggered && t.GetComponent<Timer>().RemainingTime>0){
				game_manager.GetComponent<game_Manager>().LevelComplete();
			}
	}
}

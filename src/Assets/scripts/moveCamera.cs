/*
 * Moves this object toward target at twice speed units per second. On arrival it enables the gas,
 * brake, timer and main camera, then disables itself.
 */
using UnityEngine;

public class moveCamera : MonoBehaviour {

	public Transform target;
	public float speed;
	public GameObject timer;
	public GameObject MainCam,Gas,brake;

	void Update () {
		float step = speed * Time.deltaTime*2f; 
		transform.position = Vector3.MoveTowards(transform.position, target.position, step);
		
		if(transform.position == target.position){
					Gas.SetActive(true);
					brake.SetActive(true);
				timer.SetActive(true);
				MainCam.SetActive(true);
				gameObject.SetActive(false);
		}
	}
}

/*
 * Reads the first touch each frame to make a character jump or dash, and switches its run
 * animation and particle effect by ground contact. On release, an upward move longer than
 * minSwipeDistY while grounded and alive plays Jump, sets an upward velocity and clears ground.
 * Only a collision with a Ground-tagged object sets ground again. A held touch calls dashMethod
 * after 0.04 seconds if the touch is still stationary, and dash then stays true until DashTimeRate
 * seconds pass.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class SwipeDetector : MonoBehaviour {

	Vector2 startPos;
	public GameObject horseParticle;
	bool ground;
	public bool dash;
	public bool up;
	public float minSwipeDistY;
    public float minSwipeDistX;
	private float DashNextTime;
	public float DashTimeRate;
	public Animation anim;

	void Update () {
		if(DashNextTime < Time.time){
			dash = false;
		}
		if(ground){
			anim.CrossFade("Run",0.1f);
			horseParticle.SetActive(true);

		}else{
			horseParticle.SetActive(false);
		}
		// Runs after the ground branch, so a dead character's animation and particle stay stopped
		// even while grounded.
		if(GetComponent<HorseController> ().dead) {
			anim.Stop ();
			horseParticle.SetActive(false);	
		}
		if (Input.touchCount > 0) {
			Touch touch = Input.touches[0];
			switch (touch.phase){
			case TouchPhase.Began:
                {
                    startPos = touch.position;
                }
				break;

			case TouchPhase.Stationary:
				// Restarted each stationary frame; dashMethod acts only once up has been set by a
				// touch ending, so one dash per lift.
				StartCoroutine(DashIfTouchHeld());
				break;


			case TouchPhase.Ended:
				up = true;
				
				// Only the y difference counts: a move from y 100 to y 250 gives 150.
				var swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3 (0, startPos.y, 0)).magnitude;
				if (swipeDistVertical > minSwipeDistY) {
					float swipeValue = Mathf.Sign(touch.position.y - startPos.y);
                if (swipeValue > 0&&ground && !GetComponent<HorseController>().dead) {
                    anim.CrossFade("Jump",0.05f);
						GetComponent<Rigidbody>().velocity = new Vector3(0, 3.5f, 0);
						ground = false;
				}
				    else if (swipeValue < 0) {
				    }
			}
				
				var swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
				if (swipeDistHorizontal > minSwipeDistX) {
					float swipeValue = Mathf.Sign(touch.position.x - startPos.x);
					if (swipeValue > 0)   {
					}
					else if (swipeValue < 0) {
					}
				}
				break;
			}
		}
		}

	IEnumerator DashIfTouchHeld()
	{
		yield return new WaitForSeconds(0.04f);
		if (Input.touchCount > 0) {
		if(Input.touches[0].phase == TouchPhase.Stationary){
		dashMethod();
		}
		}
	}


	public void dashMethod(){
		if(!dash && up){
			dash = true;
			up = false;
			DashNextTime = Time.time + DashTimeRate;
		}
	}
	void OnCollisionEnter(Collision other) {
		if(other.gameObject.tag == "Ground")
		ground = true;
	}
}

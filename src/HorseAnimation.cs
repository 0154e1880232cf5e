/*
 * Cycles an Image through the sprites array, advancing one frame every AnimationTime seconds and
 * wrapping back to the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class HorseAnimation : MonoBehaviour {
	public Sprite[] sprites;
	float nextTime;
	int index = 0;
	public float AnimationTime;
	// Update is called once per frame
	void Update () {
		if (Time.time> nextTime) {
			index++;
			if (index > sprites.Length - 1) {
				index = 0;
			}
			GetComponent<Image> ().sprite = sprites[index];
			nextTime = Time.time + AnimationTime;
		}
	}
}

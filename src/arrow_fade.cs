/*
 * Plays arrow_fade when a box enters the trigger, or on any entry for arrow_back.
 */
using UnityEngine;

public class arrow_fade : MonoBehaviour {
	void Start () {
	
	}
	
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		// The fade plays only while the animation is idle, enabled and visible.
		if(other.name == "box" && !animation.isPlaying && animation.enabled && renderer.enabled)
			animation.Play("arrow_fade");
		
		if(name == "arrow_back" && !animation.isPlaying && animation.enabled && renderer.enabled)
			animation.Play("arrow_fade");
	}
}

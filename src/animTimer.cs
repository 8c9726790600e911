/*
 * After Delay seconds plays the default animation, keeping the renderer hidden until then if
 * Hidden.
 */
using UnityEngine;

public class animTimer : MonoBehaviour {
	
	public float Delay;
	public bool Hidden = true;
	
	void Start () {
		if(Hidden)
			renderer.enabled = false;
		
		Invoke("PlayAnim", Delay);
	}
	
	void PlayAnim () {
		animation.Play();
		if(Hidden)
			renderer.enabled = true;
	}
}

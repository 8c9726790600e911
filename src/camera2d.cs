/*
 * Smoothly pans toward the target, keeping the view between scene objects named left and right,
 * with y held at zero.
 */
using UnityEngine;

public class camera2d : MonoBehaviour {
	
	public float dampTime = 0.3f;
	private Vector3 velocity = Vector3.zero;
	
	public Transform target;
	
	float left;
	float right;
	
	float screen_width;
	
	void Start()
	{
		// World x of the right screen edge, used below as half the view width.
		screen_width = camera.ScreenToWorldPoint(new Vector3(Camera.GetScreenWidth(),0,0)).x;
	}
	
	void DoTest()
	{
	}
	
	void Update () {
		
		// A zero left means the bounds are not found yet, so the lookup repeats each frame.
		if(left == 0 && GameObject.Find("left") != null)
		{
			left = GameObject.Find("left").transform.position.x;
			right = GameObject.Find("right").transform.position.x;
		}
		 
		if (target && left != 0)
		{
			Vector3 point = camera.WorldToViewportPoint(target.position);
			Vector3 delta = target.position - camera.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, point.z));
			Vector3 destination = transform.position + delta;
			
			// Example: with left -10 and screen_width 5, a destination of -8 becomes -5, while 2
			// is left unchanged.
			if(!(destination.x - screen_width >= left))
				destination.x = left + screen_width;
			if(!(destination.x + screen_width <= right))
				destination.x = right - screen_width;
			
			destination.y = 0;
			
			transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, dampTime);
		}
	}
}

using UnityEngine;

/// <summary>
/// Survives scene loads so progress, damage, physics and control settings persist; Awake then opens
/// the menu.
/// </summary>
public class DontDestroy : MonoBehaviour {
	
	public bool isLite;
	public int state;
	
	public int played_levels;
	
	public int current_level;
	public int max_levels = 30;		
	public bool levelsunlocked;
	
	public int current_heli;
	public int max_heli;
	
	public int damage;
	
	public float physic_koef = 0.3f;
	public string control_type = "accel";
	
	void Awake(){
		DontDestroyOnLoad(transform.gameObject);	
		Screen.sleepTimeout = (int)SleepTimeout.NeverSleep;
		
		// The ad service starts only in the free edition.
		if(isLite)
			AppFlood.Initialize("YOUR_APPFLOOD_APP_KEY", "YOUR_APPFLOOD_SECRET_KEY", AppFlood.AD_ALL);
		
		Application.LoadLevel("Menu");
	}
}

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
		
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceeded;
		Application.LoadLevel("Menu");
	}
	
	/// <summary>
	/// A completed purchase is written where the scripts read it: the level unlock and the second
	/// helicopter as saved prefs, a skip as the "skip" signal in txt.
	/// </summary>
	void purchaseSucceeded(string productId){
		if(productId.EndsWith("_levels"))
			PlayerPrefs.SetInt("levels", 1);
		if(productId.EndsWith("_h1") || productId.EndsWith("_h1_lt"))
			PlayerPrefs.SetInt("max_heli", 1);
		PlayerPrefs.Save();
		
		if(productId.EndsWith("_skip") || productId.EndsWith("_skip_lt"))
			GameObject.Find("txt").guiText.text = "skip";
	}
}

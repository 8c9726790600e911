/*
 * Drives the in-game HUD and pause menu. Each frame it animates the on-screen joystick from
 * touches, finds the nearest visible object tagged "Menu" to the pointer, and runs that button's
 * action. Button actions share level progress and a small state flag through the DontDestroy
 * GlobalStore. They fade the overlay object, play menu animations, and schedule scene loads or
 * pausing through Invoke. Start must run first, because it looks up every object the other methods
 * use and resets the state flag to 0.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class menu_over : MonoBehaviour
{
	private GameObject overlay;

	private GameObject txt;

	private DontDestroy GlobalStore;

	private helicopter heliscript;

	private Vector3 ray;

	/// <summary>
	/// Screen-space origin of the current joystick drag; a zero on either axis means that axis is
	/// not yet set.
	/// </summary>
	private Vector3 joypos;

	private GameObject joystik;

	private GameObject joystik2;

	public AudioSource click_sound;

	public virtual void Start()
	{
		overlay = GameObject.Find("overlay");
		heliscript = (helicopter)GameObject.Find("heli").GetComponent(typeof(helicopter));
		txt = GameObject.Find("txt");
		joystik = GameObject.Find("joy_left");
		joystik2 = GameObject.Find("joy_right");
		GlobalStore = (DontDestroy)GameObject.Find("GlobalStore").GetComponent(typeof(DontDestroy));
		// State 0 lets renew_s and menu_s act, and state 1 lets skip act; skip sets 2, and next
		// returns the state to 0.
		GlobalStore.state = 0;
	}

	public virtual void Pause()
	{
		// Exact match to 0.7, the alpha that the menu_s branch fades the overlay to, so the game
		// freezes only after that fade ends; Pause is invoked one second after a half-second fade.
		if (overlay.renderer.material.color.a == 0.7f)
		{
			Time.timeScale = 0;
		}
	}

	public virtual void OverlayOFF()
	{
		overlay.renderer.enabled = false;
	}

	public virtual void Update()
	{
		GameObject gameObject = null;
		// When all touches are released after a drag, joy_left's scale is recentred at 13 and it
		// fades out over one second.
		if (Input.touchCount == 0 && joypos.x != 0)
		{
			joypos = Vector3.zero;
			Vector3 vector = joystik.transform.localScale;
			vector.x = 13;
			joystik.transform.localScale = vector;
			Vector3 vector3 = joystik.transform.localScale;
			vector3.y = 13;
			joystik.transform.localScale = vector3;
			iTween.FadeTo(GameObject.Find("joy_left"), new Boo.Lang.Hash
			{
				{ "alpha", 0 },
				{ "time", 1 }
			});
		}
		if (Input.touchCount > 0 && (GlobalStore.control_type == "joy" || GlobalStore.control_type == "keys"))
		{
			for (int i = 0; i < Input.touchCount; i++)
			{
				ray = new Vector3(500, 500, 500);
				ray = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
				// Only the first touch moves the joystick graphic to the touch point and makes it
				// half visible.
				if (i == 0)
				{
					joystik.transform.position = new Vector3(ray.x, joystik.transform.position.y, joystik.transform.position.z);
					joystik.transform.position = new Vector3(joystik.transform.position.x, ray.y, joystik.transform.position.z);
					Color color = GameObject.Find("joy_left").renderer.material.color;
					color.a = 0.5f;
					GameObject.Find("joy_left").renderer.material.color = color;
				}
				if (ray.x != 0)
				{
					gameObject = GetNearestTaggedObject("Menu", ray);
				}
				if (gameObject.name == "button_up")
				{
					gameObject.transform.localScale = new Vector3(14, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
				}
				if (gameObject.name == "button_right")
				{
					gameObject.transform.localScale = new Vector3(14, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
				}
				if (gameObject.name == "button_left")
				{
					gameObject.transform.localScale = new Vector3(14, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
				}
				if (gameObject.name == "joy_left" || gameObject.name == "joy_right")
				{
					// The first frame of touching the stick records the drag origin, and later
					// frames measure from it.
					if (joypos.x == 0)
					{
						joypos.x = Input.GetTouch(i).position.x;
					}
					if (joypos.y == 0)
					{
						joypos.y = Input.GetTouch(i).position.y;
					}
					// Each pixel of drag changes the scale by 0.02, so 50 pixels left of the
					// origin gives 13 + 1 = 14, then clamped to 12..14 on both axes.
					float scaleX = 13 - (joypos.x - Input.GetTouch(i).position.x) * 0.02f;
					gameObject.transform.localScale = new Vector3(scaleX, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
					float scaleY = 13 - (joypos.y - Input.GetTouch(i).position.y) * 0.02f;
					gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, scaleY, gameObject.transform.localScale.z);
					if (gameObject.transform.localScale.x > 14)
					{
						gameObject.transform.localScale = new Vector3(14, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
					}
					if (gameObject.transform.localScale.x < 12)
					{
						gameObject.transform.localScale = new Vector3(12, gameObject.transform.localScale.y, gameObject.transform.localScale.z);
					}
					if (gameObject.transform.localScale.y > 14)
					{
						gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, 14, gameObject.transform.localScale.z);
					}
					if (gameObject.transform.localScale.y < 12)
					{
						gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, 12, gameObject.transform.localScale.z);
					}
				}
			}
		}
		// Mouse handling runs every frame, whatever the touch branch found. Without a pressed
		// button, the ray stays at the far point (500,500,500), and the 8.8 distance limit below
		// decides whether anything fires.
		ray = new Vector3(500, 500, 500);
		if (Input.GetMouseButton(0))
		{
			ray = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		}
		if (ray.x != 0)
		{
			gameObject = GetNearestTaggedObject("Menu", ray);
			// A button acts only when it is visible, lies within 8.8 world units of the pointer,
			// and this object's animation is idle, so clicks during menu transitions are dropped.
			if (gameObject.renderer.enabled && Vector3.Distance(ray, gameObject.transform.position) < 8.8f && !animation.isPlaying)
			{
				if (gameObject.name == "renew")
				{
					click_sound.Play();
					// Time scale is restored before Invoke, because Invoke counts scaled time and
					// would not fire while the game is paused.
					Time.timeScale = 1;
					overlay.renderer.enabled = true;
					iTween.FadeTo(overlay, 1, 0.5f);
					animation.Play("menu_exit");
					Invoke("LoadLevel", 0.6f);
				}
				if (gameObject.name == "renew_s" && GlobalStore.state == 0)
				{
					click_sound.Play();
					GlobalStore.state = 1;
					Time.timeScale = 1;
					overlay.renderer.enabled = true;
					iTween.FadeTo(overlay, 1, 0.5f);
					Invoke("LoadLevel", 0.6f);
				}
				if (gameObject.name == "menu_s" && GlobalStore.state == 0)
				{
					click_sound.Play();
					GameObject.Find("renew").renderer.enabled = true;
					GameObject.Find("tomenu").renderer.enabled = true;
					GameObject.Find("next").renderer.enabled = true;
					// Skip is offered only on the newest playable level below the last one; with
					// played_levels 4, current_level 5 and max_levels 20, it shows.
					if (GlobalStore.current_level == GlobalStore.played_levels + 1 && GlobalStore.current_level < GlobalStore.max_levels)
					{
						GameObject.Find("skip").renderer.enabled = true;
						GameObject.Find("skip2").renderer.enabled = true;
						GameObject.Find("overglow").renderer.enabled = true;
					}
					GlobalStore.state = 1;
					Time.timeScale = 1;
					GameObject complete = GameObject.Find("complete");
					complete.renderer.enabled = false;
					animation.Play("menu_on");
					overlay.renderer.enabled = true;
					iTween.FadeTo(overlay, 0.7f, 0.5f);
					Invoke("Pause", 1);
				}
				if (gameObject.name == "tomenu")
				{
					click_sound.Play();
					GlobalStore.state = 1;
					Time.timeScale = 1;
					overlay.renderer.enabled = true;
					iTween.FadeTo(overlay, 1, 0.5f);
					animation.Play("menu_exit");
					Invoke("LoadMenu", 0.6f);
				}
				// Skip starts a store purchase chosen by isLite and moves the state to 2, so
				// further clicks are ignored until next resets the state.
				if (gameObject.name == "skip" && GlobalStore.state == 1)
				{
					click_sound.Play();
					GlobalStore.state = 2;
					if (GlobalStore.isLite)
					{
						IABAndroid.purchaseProduct("com.ralrizo.flycargo_skip_lt");
					}
					if (!GlobalStore.isLite)
					{
						IABAndroid.purchaseProduct("com.ralrizo.flycargo_skip");
					}
				}
				// Next reacts only at full alpha. If the helicopter has not finished, play
				// resumes: the overlay fades out and is hidden after a second. Otherwise the level
				// advances.
				if (gameObject.name == "next" && gameObject.renderer.material.color.a == 1)
				{
					click_sound.Play();
					Time.timeScale = 1;
					if (!heliscript.is_finished)
					{
						animation.Play("menu_off");
						iTween.FadeTo(overlay, 0, 0.5f);
						Invoke("OverlayOFF", 1);
					}
					else
					{
						GlobalStore.current_level = GlobalStore.current_level + 1;
						// Without levelsunlocked, level 10 and above sends the player to the menu.
						// From level 9, the increment gives 10, so the menu path is taken, and in
						// a lite build the levels purchase is also requested.
						if (GlobalStore.current_level > GlobalStore.max_levels || (!GlobalStore.levelsunlocked && GlobalStore.current_level >= 10))
						{
							if (!GlobalStore.levelsunlocked && GlobalStore.current_level >= 10 && GlobalStore.isLite)
							{
								IABAndroid.purchaseProduct("com.ralrizo.flycargo_levels");
							}
							overlay.renderer.enabled = true;
							iTween.FadeTo(overlay, 1, 0.5f);
							animation.Play("menu_exit");
							Invoke("LoadMenu", 0.6f);
						}
						else
						{
							overlay.renderer.enabled = true;
							iTween.FadeTo(overlay, 1, 0.5f);
							animation.Play("menu_exit");
							Invoke("LoadLevel", 0.6f);
						}
					}
					GlobalStore.state = 0;
				}
			}
		}
		// The txt GUIText reading "skip" acts as a one-shot signal. Clearing it stops a repeat on
		// the next frame; then CheckBonus runs and the level advances as with next, limited only
		// by max_levels.
		if (txt.guiText.text == "skip")
		{
			click_sound.Play();
			txt.guiText.text = string.Empty;
			heliscript.CheckBonus();
			Time.timeScale = 1;
			GlobalStore.current_level = GlobalStore.current_level + 1;
			if (GlobalStore.current_level > GlobalStore.max_levels)
			{
				overlay.renderer.enabled = true;
				iTween.FadeTo(overlay, 1, 0.5f);
				animation.Play("menu_exit");
				Invoke("LoadMenu", 0.6f);
			}
			else
			{
				overlay.renderer.enabled = true;
				iTween.FadeTo(overlay, 1, 0.5f);
				animation.Play("menu_exit");
				Invoke("LoadLevel", 0.6f);
			}
		}
	}

	public virtual void LoadLevel()
	{
		Application.LoadLevel("Game");
	}

	public virtual void LoadMenu()
	{
		// AppFlood's full-screen view is shown only for lite builds that have levels locked and
		// max_heli at 0.
		if (GlobalStore.isLite && !GlobalStore.levelsunlocked && GlobalStore.max_heli == 0)
		{
			AppFlood.ShowFullScreen();
		}
		Application.LoadLevel("Menu");
	}

	/// <summary>
	/// Returns the closest tagged object whose renderer is enabled, comparing squared distances so
	/// no square roots are needed. The result is null when no object qualifies, and on equal
	/// distance the earlier array entry is kept.
	/// </summary>
	public virtual GameObject GetNearestTaggedObject(object searchTag, Vector3 pos)
	{
		float num = Mathf.Infinity;
		object obj = searchTag;
		if (!(searchTag is string))
		{
			obj = RuntimeServices.Coerce(obj, typeof(string));
		}
		GameObject[] array = GameObject.FindGameObjectsWithTag((string)obj);
		GameObject gameObject = null;
		int num2 = 0;
		GameObject[] array2 = array;
		for (int length = array2.Length; num2 < length; num2++)
		{
			Vector3 position = array2[num2].transform.position;
			float num3 = (position - pos).sqrMagnitude;
			if (!(num3 >= num) && array2[num2].renderer.enabled)
			{
				gameObject = array2[num2];
				num = num3;
			}
		}
		return gameObject;
	}

	public virtual void Main()
	{
	}
}

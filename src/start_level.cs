/*
 * Sets up a game scene. It loads the current level additively, moves menu_s, renew_s, skip and the
 * chosen touch controls to the screen edges, and fades the controls down after a delay. Half a
 * second later it places the helicopter over the finish and lets physics take over.
 */
using System;
using UnityEngine;

[Serializable]
public class start_level : MonoBehaviour
{
	private GameObject heli;

	private GameObject finish;

	private DontDestroy GlobalStore;

	public start_level()
	{
	}

	public virtual void Start()
	{
		GlobalStore = (DontDestroy)GameObject.Find("GlobalStore").GetComponent(typeof(DontDestroy));
		// Level 0 loads no extra scene; level 3 adds the scene named Level_3.
		if (GlobalStore.current_level > 0)
		{
			Application.LoadLevelAdditive("Level_" + GlobalStore.current_level);
		}
		// The world x of the screen's right edge, negated, puts menu_s at the mirrored left edge
		// when the camera is centred on x 0. renew_s takes the right edge, and skip sits 40 units
		// inside it.
		float x = -Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x;
		Vector3 position = GameObject.Find("menu_s").transform.position;
		GameObject.Find("menu_s").transform.position = new Vector3(x, position.y, position.z);
		float x2 = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x;
		Vector3 position3 = GameObject.Find("renew_s").transform.position;
		GameObject.Find("renew_s").transform.position = new Vector3(x2, position3.y, position3.z);
		float x3 = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x - 40;
		Vector3 position4 = GameObject.Find("skip").transform.position;
		GameObject.Find("skip").transform.position = new Vector3(x3, position4.y, position4.z);
		// Only the layout that matches control_type is placed and shown. Each control stays fully
		// visible for three seconds, then fades to alpha 0.1 over one second.
		if (GlobalStore.control_type == "keys")
		{
			float x4 = -Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x + 2.2f;
			Vector3 position5 = GameObject.Find("button_up").transform.position;
			GameObject.Find("button_up").transform.position = new Vector3(x4, position5.y, position5.z);
			float x5 = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x - 2.2f;
			Vector3 position6 = GameObject.Find("button_right").transform.position;
			GameObject.Find("button_right").transform.position = new Vector3(x5, position6.y, position6.z);
			float x6 = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x - 6.5f;
			Vector3 position7 = GameObject.Find("button_left").transform.position;
			GameObject.Find("button_left").transform.position = new Vector3(x6, position7.y, position7.z);
			GameObject.Find("button_up").renderer.enabled = true;
			GameObject.Find("button_right").renderer.enabled = true;
			GameObject.Find("button_left").renderer.enabled = true;
			iTween.FadeTo(GameObject.Find("button_up"), new Boo.Lang.Hash
			{
				{ "alpha", 0.1f },
				{ "time", 1 },
				{ "delay", 3 }
			});
			iTween.FadeTo(GameObject.Find("button_right"), new Boo.Lang.Hash
			{
				{ "alpha", 0.1f },
				{ "time", 1 },
				{ "delay", 3 }
			});
			iTween.FadeTo(GameObject.Find("button_left"), new Boo.Lang.Hash
			{
				{ "alpha", 0.1f },
				{ "time", 1 },
				{ "delay", 3 }
			});
		}
		if (GlobalStore.control_type == "joy")
		{
			float x7 = -Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x + 2.2f;
			Vector3 position8 = GameObject.Find("joy_left").transform.position;
			GameObject.Find("joy_left").transform.position = new Vector3(x7, position8.y, position8.z);
			float x8 = Camera.main.ScreenToWorldPoint(new Vector3(Camera.main.GetScreenWidth(), 0, 0)).x - 2.2f;
			Vector3 position9 = GameObject.Find("joy_right").transform.position;
			GameObject.Find("joy_right").transform.position = new Vector3(x8, position9.y, position9.z);
			// Only joy_left is shown and faded here; joy_right is only moved.
			GameObject.Find("joy_left").renderer.enabled = true;
			iTween.FadeTo(GameObject.Find("joy_left"), new Boo.Lang.Hash
			{
				{ "alpha", 0.1f },
				{ "time", 1 },
				{ "delay", 3 }
			});
		}
		Invoke("DoTest", 0.5f);
	}

	public virtual void Update()
	{
	}

	/// <summary>
	/// Called by Invoke half a second after Start, once the additive level load has had frames to
	/// complete.
	/// </summary>
	public virtual void DoTest()
	{
		heli = GameObject.Find("Helicopter");
		finish = GameObject.Find("finish");
		// The offsets scale with physic_koef; with a value of 2, the helicopter starts 1 unit left
		// of finish and 9 units above it.
		float num = finish.transform.position.x - 0.5f * GlobalStore.physic_koef;
		Vector3 position = heli.transform.position;
		position.x = num;
		heli.transform.position = position;
		float num2 = finish.transform.position.y + 4.5f * GlobalStore.physic_koef;
		Vector3 position5 = heli.transform.position;
		heli.transform.position = new Vector3(position5.x, num2, position5.z);
		// Physics is switched on only after positioning, so the bodies do not fall or react before
		// being moved.
		GameObject.Find("kruk").rigidbody.isKinematic = false;
		GameObject.Find("heli").rigidbody.isKinematic = false;
	}

	public virtual void Main()
	{
	}
}

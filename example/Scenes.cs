// The scenes' objects, built in code in place of Unity's scene files: only what the scripts look
// up by name or tag, with the components they use and blank art (a renderer and a colour).
using UnityEngine;

public static class Scenes
{
	public static void Register()
	{
		Host.Register("Menu", Menu);
		Host.Register("Game", Game);
		Host.Register("Level_", Level);
	}

	static GameObject Empty(string name, Transform parent, float x, float y, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	static GameObject Make(string name, Transform parent, float x, float y, bool visible = true, string tag = "Untagged")
	{
		GameObject go = Empty(name, parent, x, y, tag);
		Add<Renderer>(go).enabled = visible;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }
	static AudioSource Sound(Transform parent, string name) { return Add<AudioSource>(Empty(name, parent, 0, 0)); }

	static GameObject Camera(float size)
	{
		GameObject go = Empty("Main Camera", null, 0, 0, "MainCamera");
		Add<Camera>(go).orthographicSize = size;
		return go;
	}

	static GameObject Overlay(Transform parent)
	{
		GameObject overlay = Make("overlay", parent, 0, 0);
		overlay.renderer.material.color = Color.black;
		return overlay;
	}

	static void Menu(string scene)
	{
		Camera(12);
		GameObject root = Empty("menu", null, 0, 0);
		Add<menu>(root).click_sound = Sound(root.transform, "click_sound");
		// Two level pages of 5 by 3 buttons, at local x 132 and 264.
		for (int i = 1; i <= 30; i++)
		{
			GameObject button = Make("but_lev_" + i, root.transform, (i <= 15 ? 132 : 264) + (i - 1) % 5 * 8 - 15, 7 - (i - 1) / 5 % 3 * 7, true, "Selector");
			Make("glow_red", button.transform, 0, 0);
			GameObject number = Make("number", button.transform, 0, 0);
			number.renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1);
			Add<TextMesh>(number).text = i.ToString();
			for (int s = 1; s <= 3; s++) Make("star_glow_" + s, button.transform, s - 2, -2, false);
		}
		Overlay(null);
		Add<Animation>(Make("logo", null, 2, 8.983036f));
		Add<Animation>(Make("touch", null, 1, -6.454659f));
		Add<Animation>(Make("copyright", null, 0, -27.90076f));
		Make("corner", null, 18, 10, true, "Selector");
		Make("rate_app", null, -14, -10, true, "Selector");
		Make("props_s", null, 14, -10, true, "Selector");
		Make("back1", null, 0, 0);
		GameObject pages = Empty("pages", null, 0, -8);
		Make("point1g", pages.transform, -1, -3);
		Make("point2g", pages.transform, 1, -3, false);
		GameObject select = Empty("SelectHelicopter", null, 132, 0);
		Make("select_h1", select.transform, -8, 0, true, "Selector");
		GameObject second = Make("select_h2", select.transform, 8, 0, true, "Selector");
		Make("glow_red", second.transform, 0, 0);
		Make("glow", second.transform, 0, 0, false);
		Make("unlockheli", second.transform, 0, -2);
		GameObject properties = Empty("Properties", null, 100, 0);
		Make("control_gyro", properties.transform, -11, 2, true, "Selector");
		Make("control_keys", properties.transform, 1, 2, true, "Selector");
		Make("control_joystik", properties.transform, 13, 2, true, "Selector");
		Make("glow_accel", properties.transform, -11, -2);
		Make("glow_keys", properties.transform, 1, -2, false);
		Make("glow_joy", properties.transform, 13, -2, false);
		Make("error", null, 0, 0, false);
		Make("errov", null, 0, 2, false);
	}

	static void Game(string scene)
	{
		GameObject cam = Camera(30);
		camera2d follow = Add<camera2d>(cam);
		// The in-level menu and the on-screen controls ride with the camera.
		GameObject hud = Empty("Menu", cam.transform, 0, 0);
		Add<Animation>(hud);
		Add<menu_over>(hud).click_sound = Sound(hud.transform, "click_sound");
		Make("renew", hud.transform, -24, 0, false, "Menu");
		Make("tomenu", hud.transform, -12, 0, false, "Menu");
		Make("next", hud.transform, 12, 0, false, "Menu");
		Make("skip", hud.transform, 10, -12, false, "Menu");
		Make("menu_s", hud.transform, -45, 25, true, "Menu");
		Make("renew_s", hud.transform, 45, 25, true, "Menu");
		foreach (string name in new[] { "button_up", "button_right", "button_left", "joy_left", "joy_right" })
			Make(name, hud.transform, name.EndsWith("left") ? -40 : 40, -22, false, "Menu").transform.localScale = new Vector3(13, 13, 1);
		Make("complete", hud.transform, 0, 12, false);
		Make("skip2", hud.transform, 10, -16, false);
		Make("overglow", hud.transform, 10, -12, false);
		for (int s = 1; s <= 3; s++)
		{
			Make("star_" + s, hud.transform, s * 6 - 12, 18, false);
			Make("star_glow_" + s, hud.transform, s * 6 - 12, 18, false);
		}
		Overlay(cam.transform);
		Add<GUIText>(Empty("txt", cam.transform, 0, 0));
		Add<start_level>(Empty("level", null, 0, 0));

		// The helicopter: a body that the lift of 300 about holds up, its rotor above it, and the
		// hook on its rope (kinematic until start_level places them).
		GameObject copter = Empty("Helicopter", null, 0, 0);
		GameObject heli = Empty("heli", copter.transform, 0, 0);
		Rigidbody body = Add<Rigidbody>(heli);
		body.isKinematic = true;
		body.mass = 31.5f;
		body.drag = 3;
		Add<Collider>(heli).size = new Vector3(1.2f, 0.6f, 1);
		helicopter h = Add<helicopter>(heli);
		GameObject turn = Empty("rotatepoint", heli.transform, 0, 0);
		foreach (string name in new[] { "heli3D1", "heli3D2", "heli_side", "heli_side2" }) Make(name, turn.transform, 0, 0);
		GameObject rotor = Empty("rotor", heli.transform, 0, 0.6f);
		Collider blades = Add<Collider>(rotor);
		blades.isTrigger = true;
		blades.size = new Vector3(1.6f, 0.2f, 1);
		Add<rotor_collision>(rotor).electro_sound = Sound(rotor.transform, "spark_sound");
		Make("tros_1", heli.transform, 0, -0.3f);
		Make("tros_2", heli.transform, 0, -0.5f);
		for (int p = 0; p <= 4; p++) Make(p.ToString(), copter.transform, 0, 0);
		GameObject kruk = Make("kruk", copter.transform, 0, 0);
		Rigidbody hook = Add<Rigidbody>(kruk);
		hook.isKinematic = true;
		hook.drag = 1;
		Add<Collider>(kruk).size = new Vector3(0.4f, 0.4f, 1);
		h.tros = Add<SpringJoint>(kruk);
		h.tros.connectedBody = body;
		Add<Collider>(Empty("kruk_col", kruk.transform, 0, 0)).enabled = false;
		Add<LineRenderer>(Empty("kruk3_b", copter.transform, 0, 0)).enabled = false;
		h.rotor_sound = Sound(heli.transform, "rotor_sound");
		h.get_sound = Sound(heli.transform, "get_sound");
		h.star_sound = Sound(heli.transform, "star_sound");
		h.win_sound = Sound(heli.transform, "win_sound");
		h.electro_sound = Sound(heli.transform, "electro_sound");
		follow.target = heli.transform;

		GameObject wreck = Empty("heli_destroy", null, 0, -40);
		Add<Animation>(wreck);
		for (int i = 1; i <= 5; i++) Add<Rigidbody>(Make("heli_destroy_" + i, wreck.transform, i - 3, 0, false)).isKinematic = true;
		Make("explosion", wreck.transform, 0, 0, false);
		Sound(null, "crash_sound");
		Make("iskry", null, 0, 0, false);
		parallax layer = Add<parallax>(Make("background", null, 0, 0));
		layer.target = heli.transform;
		layer.ParalaxFactor = 0.5f;
		GameObject hint = Make("hint", null, 0, 10);
		Add<Animation>(hint);
		Add<animTimer>(hint).Delay = 2;
	}

	// One placeholder level for every N: the finish, a box with its slot to the right, a star on
	// the way, an arrow that the carried box passes through below the helicopter, a wall past
	// the slot and the arrow back.
	static void Level(string scene)
	{
		Empty("left", null, -60, 0);
		Empty("right", null, 60, 0);
		Make("finish", null, 0, 0);
		Bounds cube = new Bounds(Vector3.zero, new Vector3(1, 1, 1));
		GameObject box = Make("box", null, 8, 0, true, "Box");
		Rigidbody crate = Add<Rigidbody>(box);
		crate.useGravity = false;
		crate.drag = 1;
		Add<Collider>(box);
		Add<MeshFilter>(box).mesh.bounds = cube;
		Make("box_g", box.transform, 0, 0, false);
		Make("glow3", box.transform, 0, 0, false);
		Make("glow2", box.transform, 0, 0);
		GameObject bed = Empty("base", null, 16, -1);
		Add<Rigidbody>(bed).isKinematic = true;
		GameObject slot = Make("box_in", null, 16, 0, true, "Box_in");
		Add<MeshFilter>(slot).mesh.bounds = cube;
		Add<FixedJoint>(slot).connectedBody = bed.rigidbody;
		Make("star", null, 4, 3, true, "Bonus");
		Add<Collider>(Make("wall", null, 24, 4)).size = new Vector3(1, 8, 1);
		foreach (GameObject arrow in new[] { Make("arrow", null, 13, 0.5f), Make("arrow_back", null, 8, 1.5f, false) })
		{
			Add<arrow_fade>(arrow);
			Add<Animation>(arrow);
			Add<Collider>(arrow).isTrigger = true;
		}
	}
}

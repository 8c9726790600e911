/*
 * Flies the player's helicopter in a Unity level and handles the hook-and-rope box delivery game
 * around it. Update reads the keyboard, the on-screen buttons, touch or the joystick objects into
 * speed and speedup, flips the model's heading, checks damage and moves the marker points.
 * FixedUpdate turns those values into rigidbody forces, hooks and delivers boxes, and checks for
 * the win at the finish. ScanForTarget runs once a second and picks the nearest Box, Box_in slot
 * and Bonus that the physics step acts on. The level, control and progress state is shared through
 * GlobalStore. Start must run first, because every other method uses the objects it looks up by
 * name.
 */
using UnityEngine;
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class helicopter : MonoBehaviour
{
	/// <summary>
	/// Horizontal input. Each frame multiplies it by 0.9 and a held key adds 0.1, so the value
	/// settles near 1 (s = 0.9s + 0.1 gives s = 1). In joystick mode Update overwrites it instead.
	/// </summary>
	private float speed;

	/// <summary>
	/// Lift multiplier, set back to 0 at the start of every Update. FixedUpdate adds speedup * 500
	/// of upward force.
	/// </summary>
	private float speedup;

	/// <summary>
	/// Target pitch for the rotor sound. It starts at 0.8 and any lift input raises it to 1.
	/// FixedUpdate slides the actual pitch toward it.
	/// </summary>
	private float rotor_pitch;

	/// <summary>
	/// Scratch vector reused for several unrelated offsets and positions; its value between uses
	/// means nothing.
	/// </summary>
	private Vector3 inputVector;

	/// <summary>
	/// Set once the level is won. FixedUpdate then stops the movement forces and applies only the
	/// downward pull.
	/// </summary>
	private bool endgame;

	/// <summary>
	/// X position recorded the last time the helicopter had moved more than 2 units. A value of 0
	/// is treated as not yet recorded.
	/// </summary>
	private float oldhx;

	/// <summary>
	/// On-screen buttons. A localScale.x of exactly 14 counts as a press. Update sets it back to 13
	/// after reading it, so the press must be reported again each frame to keep holding.
	/// </summary>
	private GameObject button_up;

	private GameObject button_right;

	private GameObject button_left;

	/// <summary>
	/// Joystick objects. How far their localScale x and y sit from 13 gives the horizontal input
	/// and the lift input.
	/// </summary>
	private GameObject joy_left;

	private GameObject joy_right;

	/// <summary>
	/// Hook body that hangs on the tros rope and holds the carried box through a HingeJoint.
	/// </summary>
	private GameObject kruk;

	private GameObject tros_1;

	private GameObject tros_2;

	/// <summary>
	/// Line drawn from the carried box up to point3 while a box is held.
	/// </summary>
	private LineRenderer kruk_3b;

	/// <summary>
	/// Collider that is enabled again once the carried box hangs within 15 degrees of the hook's
	/// rotation.
	/// </summary>
	private GameObject kruk_col;

	private GameObject dest_heli;

	private GameObject heli3d;

	private GameObject heli_rotate;

	private GameObject heli_side;

	/// <summary>
	/// Nearest Box to the hook while nothing is carried.
	/// </summary>
	private GameObject target;

	/// <summary>
	/// Nearest Box_in slot to the hook while a box is carried.
	/// </summary>
	private GameObject target_in;

	/// <summary>
	/// Box currently hinged to the hook, or null when nothing is carried.
	/// </summary>
	private GameObject getted_box;

	private GameObject menu;

	private GameObject overlay;

	private GameObject finish;

	/// <summary>
	/// Guards the win sequence so it runs only once.
	/// </summary>
	public bool is_finished;

	private int aa;

	/// <summary>
	/// Result of the latest search for Box_in objects; the count of slots left decides the win and
	/// the arrow hint.
	/// </summary>
	private GameObject[] boxinar;

	/// <summary>
	/// Marker objects moved every Update to fixed local offsets from the helicopter, tros_2 and the
	/// hook. The offsets are scaled by GlobalStore.physic_koef.
	/// </summary>
	private GameObject point0;

	private GameObject point1;

	private GameObject point2;

	private GameObject point3;

	private GameObject point4;

	private DontDestroy GlobalStore;

	public AudioSource rotor_sound;

	public AudioSource get_sound;

	public AudioSource star_sound;

	public AudioSource win_sound;

	public AudioSource electro_sound;

	/// <summary>
	/// Rope joint. Setting both distances to 0 slackens it, and maxDistance 9.5 * koef is used
	/// while a box is in reach.
	/// </summary>
	public SpringJoint tros;

	public helicopter()
	{
		rotor_pitch = 0.8f;
	}

	public virtual void Start()
	{
		// Undoes Pause, which sets timeScale to 0.
		Time.timeScale = 1;
		overlay = GameObject.Find("overlay");
		overlay.renderer.enabled = true;
		GlobalStore = (DontDestroy)GameObject.Find("GlobalStore").GetComponent(typeof(DontDestroy));
		// current_heli 1 picks the second set of models. Both branches also turn off the chosen 3D
		// model, so the helicopter starts with only the side view showing until Update switches
		// views.
		if ((GlobalStore.current_heli == 1))
		{
			heli3d = GameObject.Find("heli3D2");
			heli_side = GameObject.Find("heli_side2");
			heli3d.SetActiveRecursively(false);
			GameObject.Find("heli_side").SetActiveRecursively(false);
			GameObject.Find("heli3D1").SetActiveRecursively(false);
		}
		else
		{
			heli3d = GameObject.Find("heli3D1");
			heli_side = GameObject.Find("heli_side");
			heli3d.SetActiveRecursively(false);
			GameObject.Find("heli_side2").SetActiveRecursively(false);
			GameObject.Find("heli3D2").SetActiveRecursively(false);
		}
		heli_rotate = GameObject.Find("rotatepoint");
		button_up = GameObject.Find("button_up");
		button_right = GameObject.Find("button_right");
		button_left = GameObject.Find("button_left");
		joy_left = GameObject.Find("joy_left");
		joy_right = GameObject.Find("joy_right");
		kruk = GameObject.Find("kruk");
		tros_1 = GameObject.Find("tros_1");
		tros_2 = GameObject.Find("tros_2");
		kruk_3b = (LineRenderer)GameObject.Find("kruk3_b").GetComponent("LineRenderer");
		kruk_col = GameObject.Find("kruk_col");
		point0 = GameObject.Find("0");
		point1 = GameObject.Find("1");
		point2 = GameObject.Find("2");
		point3 = GameObject.Find("3");
		point4 = GameObject.Find("4");
		this.menu = GameObject.Find("Menu");
		// Target scanning starts at once and repeats every second. DoTest fires after 1 s, and the
		// rotor volume fades in over 4 s.
		InvokeRepeating("ScanForTarget", 0, 1);
		Invoke("DoTest", 1);
		StartCoroutine_Auto(FadeAudio(4, Fade.In));
	}

	/// <summary>
	/// Fades the start overlay to clear in 0.5 s. It also finds the finish marker; until this runs,
	/// FixedUpdate skips both the horizontal force and the win check.
	/// </summary>
	public virtual void DoTest()
	{
		iTween.FadeTo(overlay, 0, 0.5f);
		finish = GameObject.Find("finish");
		Invoke("OverlayOFF", 1);
	}

	public virtual void OverlayOFF()
	{
		overlay.renderer.enabled = false;
	}

	public virtual void Update()
	{
		{
			speed *= 0.9f;
			speedup = 0;
			float angle = 0;
			// Keyboard and on-screen buttons can be used together. The speed < 1 guard keeps speed
			// near 1, and the speed > -1 guard below keeps it near -1.
			if (Input.GetKey(KeyCode.RightArrow) || button_right.transform.localScale.x == 14)
			{
				if (!(speed >= 1))
				{
					speed += 0.1f;
				}
				Vector3 inplace = button_right.transform.localScale;
				inplace.x = 13;
				button_right.transform.localScale = inplace;
			}
			if (Input.GetKey(KeyCode.LeftArrow) || button_left.transform.localScale.x == 14)
			{
				if (!(speed <= -1))
				{
					speed -= 0.1f;
				}
				Vector3 inplace_1 = button_left.transform.localScale;
				inplace_1.x = 13;
				button_left.transform.localScale = inplace_1;
			}
			if (Input.GetKey(KeyCode.UpArrow) || button_up.transform.localScale.x == 14)
			{
				speedup = 1;
				if (!(rotor_pitch >= 1))
				{
					rotor_pitch = 1;
				}
				Vector3 inplace_2 = button_up.transform.localScale;
				inplace_2.x = 13;
				button_up.transform.localScale = inplace_2;
			}
			// In accel mode any tap gives full lift; tilting the device drives horizontal force in
			// FixedUpdate.
			if ((Input.touchCount) > 0 && GlobalStore.control_type == "accel")
			{
				if ((Input.GetTouch(0).tapCount) > 0)
				{
					speedup = 1;
					if (!(rotor_pitch >= 1))
					{
						rotor_pitch = 1;
					}
				}
			}
			if (GlobalStore.control_type == "joy")
			{
				// Example: left y at 14 and right y at 13.5 give speedup 1.5. A negative sum is
				// clamped to 0, so the joystick cannot push downward.
				speedup = (joy_left.transform.localScale.y - 13) + (joy_right.transform.localScale.y - 13);
				if (!((speedup >= 0)))
				{
					speedup = 0;
				}
				speed = (joy_left.transform.localScale.x - 13) + (joy_right.transform.localScale.x - 13);
				if (!(rotor_pitch >= 1))
				{
					rotor_pitch = 1;
				}
			}
			// The heading is only checked after a move of more than 2 units. Moving right turns
			// the model toward y 0.1 and moving left turns it toward 179.9, each over 1 s. The
			// first sample is only recorded.
			if (!(Mathf.Abs(oldhx - transform.position.x) <= 2))
			{
				if (oldhx != 0)
				{
					if (!(oldhx >= transform.position.x))
					{
						if (!(heli_rotate.transform.localEulerAngles.y <= 2))
						{
							GameObject rotateRight = heli_rotate;
							Hashtable rotateRightArgs = new Hashtable();
							rotateRightArgs.Add("y", 0.1f);
							rotateRightArgs.Add("islocal", true);
							rotateRightArgs.Add("time", 1);
							rotateRightArgs.Add("easetype", "easeInOutQuad");
							iTween.RotateTo(rotateRight, rotateRightArgs);
						}
					}
					if (!(oldhx <= transform.position.x))
					{
						if (!(heli_rotate.transform.localEulerAngles.y >= 1))
						{
							GameObject rotateLeft = heli_rotate;
							Hashtable rotateLeftArgs = new Hashtable();
							rotateLeftArgs.Add("y", 179.9f);
							rotateLeftArgs.Add("islocal", true);
							rotateLeftArgs.Add("time", 1);
							rotateLeftArgs.Add("easetype", "easeInOutQuad");
							iTween.RotateTo(rotateLeft, rotateLeftArgs);
						}
					}
				}
				oldhx = transform.position.x;
			}
			// Near 0 or 180 degrees the flat side view shows. Between 2 and 178, during a turn,
			// the 3D model shows. The bands 1–2 and 178–179 keep whichever view was active.
			if (heli_rotate.transform.localEulerAngles.y < 1 || !(heli_rotate.transform.localEulerAngles.y <= 179))
			{
				heli_side.SetActiveRecursively(true);
				heli3d.SetActiveRecursively(false);
			}
			if (!(heli_rotate.transform.localEulerAngles.y <= 2))
			{
				if (!(heli_rotate.transform.localEulerAngles.y >= 178))
				{
					heli_side.SetActiveRecursively(false);
					heli3d.SetActiveRecursively(true);
				}
			}
			if (getted_box != null)
			{
				// The angle is only measured while the hinge exists and the hook collider is off.
				// In every other case angle stays 0, which enables the collider.
				if (getted_box.hingeJoint != null && !kruk_col.collider.enabled)
				{
					angle = Quaternion.Angle(getted_box.transform.rotation, kruk.transform.rotation);
				}
				if (!(angle >= 15))
				{
					kruk_col.collider.enabled = true;
				}
			}
			// Damage 1000 marks the helicopter as already destroyed, so this block runs once.
			// FixedUpdate sets damage to 50 on a heavy tilt, which triggers this block.
			if (GlobalStore.damage >= 30 && GlobalStore.damage != 1000)
			{
				GlobalStore.damage = 1000;
				GameObject h1 = GameObject.Find("heli_destroy_1");
				GameObject h2 = GameObject.Find("heli_destroy_2");
				GameObject h3 = GameObject.Find("heli_destroy_3");
				GameObject h4 = GameObject.Find("heli_destroy_4");
				GameObject h5 = GameObject.Find("heli_destroy_5");
				dest_heli = GameObject.Find("heli_destroy");
				Vector3 exp = transform.position;
				dest_heli.transform.position = exp;
				// The helicopter and hook are frozen, and the five debris pieces are shown and
				// thrown with force 10000 within radius 10 of the crash point. The helicopter is
				// moved away after 0.1 s, and the fail menu appears 3 s later.
				rigidbody.isKinematic = true;
				kruk.rigidbody.isKinematic = true;
				h1.renderer.enabled = true;
				h2.renderer.enabled = true;
				h3.renderer.enabled = true;
				h4.renderer.enabled = true;
				h5.renderer.enabled = true;
				h1.rigidbody.isKinematic = false;
				h2.rigidbody.isKinematic = false;
				h3.rigidbody.isKinematic = false;
				h4.rigidbody.isKinematic = false;
				h5.rigidbody.isKinematic = false;
				h1.rigidbody.AddExplosionForce(10000, exp, 10);
				h2.rigidbody.AddExplosionForce(10000, exp, 10);
				h3.rigidbody.AddExplosionForce(10000, exp, 10);
				h4.rigidbody.AddExplosionForce(10000, exp, 10);
				h5.rigidbody.AddExplosionForce(10000, exp, 10);
				Invoke("moveHeliOut", 0.1f);
				GameObject.Find("explosion").renderer.enabled = true;
				dest_heli.animation.Play("explosion_anim");
				GameObject.Find("crash_sound").audio.Play();
				StartCoroutine_Auto(FadeAudio(1, Fade.Out));
				Invoke("playDestroyAnim", 3);
			}
			// Marker offsets are in local space and are converted with TransformDirection before
			// the owner's position is added.
			inputVector = transform.TransformDirection(new Vector3(0.7f * GlobalStore.physic_koef, -5 * GlobalStore.physic_koef, 5 * GlobalStore.physic_koef)) + transform.position;
			point0.transform.position = inputVector;
			inputVector = transform.TransformDirection(new Vector3(0.7f * GlobalStore.physic_koef, -3.8f * GlobalStore.physic_koef, 5 * GlobalStore.physic_koef)) + transform.position;
			point1.transform.position = inputVector;
			inputVector = tros_2.transform.position - tros_2.transform.TransformDirection(new Vector3(0, 0.5f * GlobalStore.physic_koef, 3 * GlobalStore.physic_koef));
			point2.transform.position = inputVector;
			inputVector = kruk.transform.TransformDirection(new Vector3(0, 1f * GlobalStore.physic_koef, 0.5f * GlobalStore.physic_koef)) + kruk.transform.position;
			point3.transform.position = inputVector;
			inputVector = kruk.transform.TransformDirection(new Vector3(0, -5 * GlobalStore.physic_koef, 0.5f * GlobalStore.physic_koef)) + kruk.transform.position;
			point4.transform.position = inputVector;
			if (getted_box != null)
			{
				kruk_3b.enabled = true;
				kruk_3b.SetPosition(0, getted_box.transform.position);
				// The top end of the line takes the box's z, so the line stays in the box's depth
				// plane.
				kruk_3b.SetPosition(1, new Vector3(point3.transform.position.x, point3.transform.position.y, getted_box.transform.position.z));
			}
			else
			{
				kruk_3b.enabled = false;
			}
		}
	}

	public virtual void Pause()
	{
		Time.timeScale = 0;
	}

	public virtual void FixedUpdate()
	{
		{
			Vector3 move;
			// Horizontal control works only while more than 9 * koef from the finish. The win
			// check needs to be closer than that; at exactly 9 * koef neither branch runs.
			if (finish != null && !endgame)
			{
				if (!(Vector3.Distance(finish.transform.position, transform.position) <= 9 * GlobalStore.physic_koef))
				{
					move = Vector3.zero;
					if (GlobalStore.control_type == "accel")
					{
						move = Input.acceleration;
					}
					// transform.rotation.z is a quaternion component, not degrees. 0.2 means about
					// 23 degrees of roll. Below that, the force is applied 4 * koef up along the
					// helicopter's local up, which also turns the body. Above it, the force goes
					// through the center.
					if (!(Mathf.Abs(transform.rotation.z) >= 0.2f))
					{
						inputVector = transform.TransformDirection(new Vector3(0, 4 * GlobalStore.physic_koef, 0));
					}
					else
					{
						inputVector = transform.TransformDirection(new Vector3(0, 0, 0));
					}
					// Example in accel mode with koef 1, no device tilt and speed 1: the force is
					// 700 along world x.
					rigidbody.AddForceAtPosition(new Vector3(-move.y * 2500 * GlobalStore.physic_koef + speed * 700 * GlobalStore.physic_koef, 0, 0), transform.position + inputVector);
				}
				if (!(Vector3.Distance(finish.transform.position, transform.position) >= 9 * GlobalStore.physic_koef))
				{
					boxinar = GameObject.FindGameObjectsWithTag("Box_in");
					// The level is won only when no Box_in slots remain, because placeBox destroys
					// each filled slot.
					if (boxinar.Length == 0 && !is_finished)
					{
						is_finished = true;
						CheckBonus();
						win_sound.Play();
						GlobalStore.state = 1;
						GameObject.Find("renew").renderer.enabled = true;
						GameObject.Find("tomenu").renderer.enabled = true;
						GameObject.Find("next").renderer.enabled = true;
						GameObject.Find("complete").renderer.enabled = true;
						GameObject.Find("star_1").renderer.enabled = true;
						GameObject.Find("star_2").renderer.enabled = true;
						GameObject.Find("star_3").renderer.enabled = true;
						GameObject.Find("skip").renderer.enabled = false;
						GameObject.Find("skip2").renderer.enabled = false;
						GameObject.Find("overglow").renderer.enabled = false;
						overlay.renderer.enabled = true;
						iTween.FadeTo(overlay, 0.7f, 0.5f);
						this.menu.animation.Play("menu_on");
						StartCoroutine_Auto(FadeAudio(1, Fade.Out));
						endgame = true;
					}
				}
			}
			if (!endgame)
			{
				// A constant 300 lift at a point offset to one side, plus speedup * 500 at the
				// center. These forces are not scaled by physic_koef.
				inputVector = transform.TransformDirection(new Vector3(0.25f, 2.5f, 0));
				transform.rigidbody.AddForce(new Vector3(0, speedup * 500, 0));
				transform.rigidbody.AddForceAtPosition(new Vector3(0, 300, 0), transform.position + inputVector);
			}
			else
			{
				inputVector = transform.TransformDirection(new Vector3(0, -10, 0));
				transform.rigidbody.AddForceAtPosition(new Vector3(0, -200, 0), transform.position + inputVector);
			}
			// Soft ceiling. Above 22 * koef the downward force grows by 200 for each unit of
			// height; with koef 1, y = 24 gives -400.
			if (!(transform.position.y <= 22 * GlobalStore.physic_koef))
			{
				rigidbody.AddForce(new Vector3(0, -200 * (transform.position.y - 22 * GlobalStore.physic_koef), 0));
			}
			// A quaternion z above 0.5 (about 60 degrees of roll) counts as a crash.
			if (!(Mathf.Abs(transform.rotation.z) <= 0.5f) && GlobalStore.damage != 1000)
			{
				GlobalStore.damage = 50;
			}
			if (target != null && getted_box == null)
			{
				// The rope only lets out while the helicopter is within 22 * koef of the target.
				// Farther away it is held at zero length.
				if (!(Vector3.Distance(transform.position, target.transform.position) >= 22 * GlobalStore.physic_koef))
				{
					tros.maxDistance = 9.5f * GlobalStore.physic_koef;
				}
				else
				{
					tros.maxDistance = 0;
					tros.minDistance = 0;
				}
				// A hook within 3.5 * koef of an unhooked Box grabs it. The hinge axis becomes z,
				// and breakTorque 2 lets the hinge snap under load; the lost hinge is then handled
				// by the drop branch below.
				if (!(Vector3.Distance(kruk.transform.position, target.transform.position) >= 3.5f * GlobalStore.physic_koef) && target.hingeJoint == null && target.tag == "Box")
				{
					target.AddComponent(typeof(HingeJoint));
					Vector3 hingeAxis = target.hingeJoint.axis;
					hingeAxis.x = 0;
					target.hingeJoint.axis = hingeAxis;
					hingeAxis = target.hingeJoint.axis;
					hingeAxis.z = 1;
					target.hingeJoint.axis = hingeAxis;
					target.hingeJoint.breakTorque = 2;
					kruk.renderer.enabled = false;
					kruk.collider.enabled = false;
					Vector3 hookPos = kruk.transform.position;
					hookPos.x = target.transform.position.x;
					// The hook is moved onto the box's x and y before being connected, so the
					// hinge anchors at the box.
					kruk.transform.position = hookPos;
					hookPos = kruk.transform.position;
					hookPos.y = target.transform.position.y;
					kruk.transform.position = hookPos;
					target.hingeJoint.connectedBody = kruk.rigidbody;
					getted_box = target;
					get_sound.Play();
				}
			}
			// A box is only handled here while still tagged. Delivery sets its tag to Untagged,
			// which makes this block skip it afterward.
			if (target_in != null && getted_box != null && getted_box.tag != "Untagged")
			{
				if (!(Vector3.Distance(getted_box.transform.position, target_in.transform.position) >= 3.5f * GlobalStore.physic_koef) && !(Quaternion.Angle(getted_box.transform.rotation, target_in.transform.rotation) >= 30f))
				{
					// The slot nearest to a point 7 * koef below the box must be target_in itself
					// or farther than 10 * koef away. The mesh heights of box and slot must also
					// match exactly.
					GameObject place = GetNearestTaggedObject("Box_in", getted_box.transform.position + new Vector3(0, -7 * GlobalStore.physic_koef, 0));
					if (((MeshFilter)getted_box.GetComponent(typeof(MeshFilter))).mesh.bounds.size.y == ((MeshFilter)target_in.GetComponent(typeof(MeshFilter))).mesh.bounds.size.y)
					{
						if (Vector3.Distance(place.transform.position, getted_box.transform.position) > 10 * GlobalStore.physic_koef || place == target_in)
						{
							UnityEngine.Object.Destroy(getted_box.GetComponent(typeof(HingeJoint)));
							get_sound.Play();
							GameObject movedBox = getted_box;
							Hashtable moveArgs = new Hashtable();
							moveArgs.Add("x", target_in.transform.position.x);
							moveArgs.Add("y", target_in.transform.position.y);
							moveArgs.Add("time", 0.1f);
							moveArgs.Add("easetype", "easeOutQuad");
							iTween.MoveTo(movedBox, moveArgs);
							// The 0.1 s tween and the 0.1 s Invoke line up, so placeBox snaps the
							// box into the slot as the tween ends.
							Invoke("placeBox", 0.1f);
							Quaternion boxRotation = getted_box.transform.rotation;
							boxRotation.z = target_in.transform.rotation.z;
							getted_box.transform.rotation = boxRotation;
							getted_box.tag = "Untagged";
							getted_box.rigidbody.isKinematic = true;
							tros.maxDistance = 0;
							tros.minDistance = 0;
							kruk.collider.enabled = true;
							kruk.renderer.enabled = true;
							boxinar = GameObject.FindGameObjectsWithTag("Box_in");
							// The filled slot is only destroyed later in placeBox, so a count of 1
							// here means this was the last slot.
							if (boxinar.Length == 1)
							{
								GameObject arrow = GameObject.Find("arrow_back");
								if (arrow != null)
								{
									arrow.renderer.enabled = true;
									arrow.animation.Play("arrow_show");
								}
							}
						}
					}
				}
				else
				{
					// Out of delivery range with the hinge gone means the hinge broke under
					// torque. The box is dropped and scanning starts over.
					if (getted_box.GetComponent("HingeJoint") == null && getted_box != null)
					{
						getted_box = null;
						target = null;
						tros.maxDistance = 0;
						tros.minDistance = 0;
						kruk.collider.enabled = true;
						kruk_col.collider.enabled = false;
						kruk.renderer.enabled = true;
						electro_sound.Play();
					}
				}
			}
			// The pitch moves 0.005 per physics step; going from 0.8 to 1 takes 40 steps.
			if (!(rotor_sound.audio.pitch >= rotor_pitch))
			{
				rotor_sound.audio.pitch = rotor_sound.audio.pitch + 0.005f;
			}
			if (!(rotor_sound.audio.pitch <= rotor_pitch))
			{
				rotor_sound.audio.pitch = rotor_sound.audio.pitch - 0.005f;
			}
		}
	}

	/// <summary>
	/// Only the single nearest Bonus is tested. If that one is already collected, a farther
	/// uncollected one is not checked on this tick.
	/// </summary>
	public virtual void ScanForTarget()
	{
		bool shown = true;
		if (getted_box == null)
		{
			target = GetNearestTaggedObject("Box", kruk.transform.position);
		}
		if (getted_box != null)
		{
			target_in = GetNearestTaggedObject("Box_in", kruk.transform.position);
		}
		GameObject b = GetNearestTaggedObject("Bonus");
		if (b != null && !(Vector3.Distance(transform.position, b.transform.position) >= 10 * GlobalStore.physic_koef) && b.renderer.enabled == shown)
		{
			star_sound.Play();
			// A hidden renderer marks a bonus as collected. CheckBonus counts hidden bonuses to
			// give stars.
			b.renderer.enabled = false;
		}
	}

	public virtual GameObject GetNearestTaggedObject(object searchTag)
	{
		return GetNearestTaggedObject(searchTag, transform.position);
	}

	/// <summary>
	/// Non-string tags are converted through the Boo runtime. Distances are compared as squared
	/// magnitudes; on a tie the first object found is kept. Returns null when no object has the
	/// tag.
	/// </summary>
	public virtual GameObject GetNearestTaggedObject(object searchTag, Vector3 pos)
	{
		{
			float dist = Single.PositiveInfinity;
			object tagName = searchTag;
			if (!(searchTag is string))
			{
				tagName = RuntimeServices.Coerce(tagName, typeof(string));
			}
			GameObject[] gos = GameObject.FindGameObjectsWithTag((string)tagName);
			GameObject nearest = null;
			float curDist;
			for (int i = 0; i < gos.Length; i++)
			{
				curDist = (gos[i].transform.position - pos).sqrMagnitude;
				if (!(curDist >= dist))
				{
					nearest = gos[i];
					dist = curDist;
				}
			}
			return nearest;
		}
	}

	public virtual void CheckBonus()
	{
		float bonusy = 0;
		if (is_finished)
		{
			GameObject[] arr = GameObject.FindGameObjectsWithTag("Bonus");
			float c = 0;
			for (int i = 0; i < arr.Length; i++)
			{
				if (!arr[i].renderer.enabled)
				{
					c += 1;
				}
			}
			// With no bonuses this is 0/0, which gives NaN, and the next check replaces it with 1.
			bonusy = c / arr.Length;
			if (arr.Length == 0)
			{
				bonusy = 1;
			}
			GameObject s1 = GameObject.Find("star_glow_1");
			GameObject s2 = GameObject.Find("star_glow_2");
			GameObject s3 = GameObject.Find("star_glow_3");
			// The share collected sets the stars: above 0 and below 0.5 gives one star, 0.5 up to
			// 1 gives two, exactly 1 gives three, and 0 gives none. For example, 3 of 4 collected
			// is 0.75, which gives two stars.
			if (!(bonusy >= 0.5f) && !(bonusy <= 0))
			{
				s1.renderer.enabled = true;
			}
			if (!(bonusy >= 1) && !(bonusy < 0.5f))
			{
				s1.renderer.enabled = true;
				s2.renderer.enabled = true;
			}
			if (bonusy == 1)
			{
				s1.renderer.enabled = true;
				s2.renderer.enabled = true;
				s3.renderer.enabled = true;
			}
		}
		// played_levels only ever rises to the current level. The level score is saved under a key
		// made from the level number.
		if ((GlobalStore.played_levels <= GlobalStore.current_level))
		{
			GlobalStore.played_levels = GlobalStore.current_level;
		}
		PlayerPrefs.SetInt("played_levels", GlobalStore.played_levels);
		PlayerPrefs.SetFloat("level_score_" + GlobalStore.current_level, bonusy);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Lerps the rotor volume between 0 and 0.3 over timer seconds, one step per frame. With timer
	/// 4 the lerp factor grows 0.25 per second.
	/// </summary>
	public virtual IEnumerator FadeAudio(float timer, Fade fadeType)
	{
		float start = fadeType != Fade.In ? 0.3f : 0;
		float end = fadeType != Fade.In ? 0 : 0.3f;
		float i = 0;
		float step = 1f / timer;
		while ((i <= 1f))
		{
			i += step * Time.deltaTime;
			rotor_sound.audio.volume = Mathf.Lerp(start, end, i);
			yield return null;
		}
	}

	/// <summary>
	/// Lifts the Helicopter object to y 100 after the crash, while the debris pieces stay at the
	/// crash point.
	/// </summary>
	public virtual void moveHeliOut()
	{
		Vector3 heliPos = GameObject.Find("Helicopter").transform.position;
		heliPos.y = 100;
		GameObject.Find("Helicopter").transform.position = heliPos;
	}

	/// <summary>
	/// Called 0.1 s after a delivery. It snaps the box to the slot's x, y and z rotation component,
	/// then fixes it to whatever body the slot's FixedJoint held.
	/// </summary>
	public virtual void placeBox()
	{
		Vector3 boxPos = getted_box.transform.position;
		boxPos.x = target_in.transform.position.x;
		getted_box.transform.position = boxPos;
		boxPos = getted_box.transform.position;
		boxPos.y = target_in.transform.position.y;
		getted_box.transform.position = boxPos;
		Quaternion boxRotation = getted_box.transform.rotation;
		boxRotation.z = target_in.transform.rotation.z;
		getted_box.transform.rotation = boxRotation;
		// Unity destroys an object only at the end of the frame, so the slot's FixedJoint can
		// still be read on the next lines.
		UnityEngine.Object.Destroy(target_in);
		FixedJoint joiny = (FixedJoint)getted_box.AddComponent(typeof(FixedJoint));
		joiny.connectedBody = ((FixedJoint)target_in.GetComponent(typeof(FixedJoint))).connectedBody;
		// The plain box renderer is hidden, and the children box_g and glow3 are shown while glow2
		// is hidden, marking the box as placed.
		getted_box.renderer.enabled = false;
		Component[] rends = getted_box.GetComponentsInChildren(typeof(Renderer));
		for (int z = 0; z < rends.Length; z++)
		{
			if (rends[z].gameObject.name == "box_g")
			{
				((Renderer)rends[z]).enabled = true;
			}
			if (rends[z].gameObject.name == "glow3")
			{
				((Renderer)rends[z]).enabled = true;
			}
			if (rends[z].gameObject.name == "glow2")
			{
				((Renderer)rends[z]).enabled = false;
			}
		}
		getted_box.rigidbody.isKinematic = false;
		// Clearing these lets ScanForTarget and FixedUpdate start looking for the next box.
		getted_box = null;
		target = null;
		target_in = null;
		kruk_col.collider.enabled = false;
	}

	public virtual void playDestroyAnim()
	{
		dest_heli.animation.Play();
		// State 1 means the win menu is already showing, so the fail menu is not shown over it.
		if ((GlobalStore.state == 1))
		{
			return;
		}
		GlobalStore.state = 1;
		GameObject.Find("renew").renderer.enabled = true;
		GameObject.Find("tomenu").renderer.enabled = true;
		GameObject.Find("next").renderer.enabled = true;
		Color nextColor = GameObject.Find("next").renderer.material.color;
		// Next is dimmed to alpha 0.2 after a crash.
		nextColor.a = 0.2f;
		GameObject.Find("next").renderer.material.color = nextColor;
		// Skip is offered only on the first unplayed level, and only when it is not the last
		// level.
		if (GlobalStore.current_level == GlobalStore.played_levels + 1 && GlobalStore.current_level < GlobalStore.max_levels)
		{
			GameObject.Find("skip").renderer.enabled = true;
			GameObject.Find("skip2").renderer.enabled = true;
			GameObject.Find("overglow").renderer.enabled = true;
		}
		GameObject complete = GameObject.Find("complete");
		complete.renderer.enabled = false;
		GameObject menu = GameObject.Find("Menu");
		menu.animation.Play("menu_on");
		overlay.renderer.enabled = true;
		iTween.FadeTo(overlay, 0.7f, 0.5f);
	}
}

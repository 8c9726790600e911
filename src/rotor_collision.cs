/*
 * Counts rotor contact as damage. On every physics step that the trigger overlaps a counted
 * collider, it adds one to the shared GlobalStore.damage, moves the iskry object to the contact
 * point and plays the electric sound. Leaving a collider hides iskry and resets the damage.
 */
using System;
using UnityEngine;

[Serializable]
public class rotor_collision : MonoBehaviour
{
	private DontDestroy GlobalStore;

	private GameObject col;

	public AudioSource electro_sound;

	public virtual void Start()
	{
		col = GameObject.Find("iskry");
		GlobalStore = (DontDestroy)GameObject.Find("GlobalStore").GetComponent(typeof(DontDestroy));
		GlobalStore.damage = 0;
	}

	public virtual void OnTriggerExit(Collider collision)
	{
		col.renderer.enabled = false;
		// A damage of 1000 is left untouched here and also blocks further counting in
		// OnTriggerStay.
		if (GlobalStore.damage != 1000)
		{
			GlobalStore.damage = 0;
		}
	}

	public virtual void OnTriggerStay(Collider collision)
	{
		// A collider named zip counts only while its renderer is visible.
		if (!(collision.name == "zip") || collision.renderer.enabled)
		{
			if (collision.name != "top_collision" && collision.name != "box_in" && collision.name != "tros_1" && collision.name != "tros_2" && collision.name != "tros_col" && GlobalStore.damage != 1000)
			{
				col.transform.position = collision.ClosestPointOnBounds(transform.position);
				Vector3 position = col.transform.position;
				position.z = -7;
				col.transform.position = position;
				col.renderer.enabled = true;
				GlobalStore.damage = GlobalStore.damage + 1;
				electro_sound.Play();
			}
		}
	}

	public virtual void Main()
	{
	}
}

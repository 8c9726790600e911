// Stand-in for the Unity engine's rendering, text, sound, animation and camera components
// (UnityEngine, 3.x API). A plain stand-in, not a rebuild: nothing is drawn or heard; each keeps
// the state that the scripts set and read.
using System;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Behaviour
	{
		public Material material = new Material();
	}

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }
	}

	public class Mesh
	{
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1, volume = 1;
		internal int plays;
		public void Play() { plays++; }
	}

	// Play marks the animation as playing until the end of the next frame.
	public class Animation : Behaviour
	{
		int until = -1;
		public bool isPlaying { get { return Host.frame <= until; } }
		public void Play() { Play("default"); }
		public void Play(string animation) { until = Host.frame + 1; }
	}

	// An orthographic camera over a screen of Screen.width by Screen.height pixels.
	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		public static Camera main
		{
			get
			{
				GameObject go = Array.Find(GameObject.FindGameObjectsWithTag("MainCamera"), o => o.camera != null);
				return go == null ? null : go.camera;
			}
		}

		public static float GetScreenWidth() { return Screen.width; }

		Vector3 ViewSize { get { return new Vector3(2 * orthographicSize * Screen.width / Screen.height, 2 * orthographicSize, 1); } }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 p = transform.position;
			return new Vector3(p.x + (v.x - 0.5f) * ViewSize.x, p.y + (v.y - 0.5f) * ViewSize.y, p.z + v.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 w)
		{
			Vector3 p = transform.position;
			return new Vector3((w.x - p.x) / ViewSize.x + 0.5f, (w.y - p.y) / ViewSize.y + 0.5f, w.z - p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z)); }
	}

	// Lets the scripts call GetScreenWidth on a camera as well as on the type.
	public static class CameraExtensions
	{
		public static float GetScreenWidth(this Camera camera) { return Camera.GetScreenWidth(); }
	}
}

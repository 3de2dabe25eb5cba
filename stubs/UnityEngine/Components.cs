// Stand-in for the Unity engine's rendering, camera, animation, audio and effect components (UnityEngine): they keep the state
// set on them and nothing more. Camera math (ScreenPointToRay, WorldToScreenPoint) is plain perspective math.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material() { }
		public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; }
	}

	public class Mesh : Object
	{
	}

	public class MeshFilter : Component
	{
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = { new Material() };
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isVisible = true;
		[NonSerialized] Material m_Instance;
		// As in Unity, material is this renderer's own copy, made from the shared material on first use; sharedMaterial
		// is the one that renderers (copies of one prefab, say) may share.
		public Material material
		{
			get
			{
				if (m_Materials.Length > 0 && m_Materials[0] != null && !ReferenceEquals(m_Materials[0], m_Instance)) m_Materials[0] = m_Instance = new Material(m_Materials[0]);
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}
		public Material sharedMaterial { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
		public Material[] materials { get { return m_Materials; } set { m_Materials = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		bool seen;

		// Rendering's part, after LateUpdate: a renderer is visible while its centre is within an enabled camera's view; a
		// change sends OnBecameVisible or OnBecameInvisible to its object.
		internal static void UpdateVisibility()
		{
			Camera[] cameras = Camera.allCameras;
			foreach (Renderer r in FindObjectsOfType<Renderer>())
			{
				if (!r.enabled) continue;
				r.isVisible = cameras.Any(c =>
				{
					Vector3 v = c.WorldToViewportPoint(r.bounds.center);
					return v.z > c.nearClipPlane && v.z < c.farClipPlane && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
				});
				if (r.isVisible == r.seen) continue;
				r.seen = r.isVisible;
				Engine.SendMessage(r.gameObject, r.seen ? "OnBecameVisible" : "OnBecameInvisible", null, false);
			}
		}
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class Texture : Object
	{
		public int width, height;
	}
	public enum FilterMode { Point }
	public enum TextureFormat { RGB24 = 3 }

	/// A texture of the given size; EncodeToJPG gives a real, blank JPEG image.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToJPG() { return EncodeToJPG(75); }
		public byte[] EncodeToJPG(int quality) { return Encode(System.Drawing.Imaging.ImageFormat.Jpeg); }
		byte[] Encode(System.Drawing.Imaging.ImageFormat format)
		{
			using (var bmp = new System.Drawing.Bitmap(Math.Max(1, width), Math.Max(1, height)))
			using (var ms = new MemoryStream())
			{
				bmp.Save(ms, format);
				return ms.ToArray();
			}
		}
	}

	public class Sprite : Object
	{
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000;
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(g => g.GetComponent<Camera>() != null && g.GetComponent<Camera>().enabled);
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }

		float TanHalf() { return Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2); }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float a = (float)Screen.width / Screen.height;
			float x = (p.x / Screen.width * 2 - 1) * TanHalf() * a, y = (p.y / Screen.height * 2 - 1) * TanHalf();
			return new Ray(transform.position, transform.TransformDirection(new Vector3(x, y, 1)));
		}
		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 v = transform.InverseTransformPoint(world);
			float a = (float)Screen.width / Screen.height;
			if (Math.Abs(v.z) < 1e-6f) v.z = 1e-6f;
			float x = v.x / (v.z * TanHalf() * a), y = v.y / (v.z * TanHalf());
			return new Vector3((x + 1) / 2 * Screen.width, (y + 1) / 2 * Screen.height, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 world)
		{
			Vector3 s = WorldToScreenPoint(world);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1, range = 10;
	}

	public class LODGroup : Component
	{
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera;
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public float length;
		public bool IsName(string name) { return stateName == name; }
	}

	/// Keeps the parameters and the state last played.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1;
		/// Not in Unity: the state last played and the triggers set, in order.
		public string currentState = "";
		public void SetBool(string name, bool v) { parameters[name] = v; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetInteger(string name, int v) { parameters[name] = v; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
		/// Not in Unity: the length every state's clip is given (there are no clips here).
		public float clipLength = 3;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { stateName = currentState, length = clipLength }; }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
	}

	public class AnimationState
	{
	}

	/// Legacy animation: keeps its states and the one playing; a non-looping state ends after its length.
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	/// Plays nothing; keeps the clip, volume and whether it plays (a clip that does not loop ends after its length).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop;
		bool playing;
		float startedAt;
		public bool isPlaying
		{
			get { return playing && go.activeInHierarchy && (loop || clip == null || Time.unscaledTime - startedAt < clip.length); }
		}
		public void Play() { playing = true; startedAt = Time.unscaledTime; }
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	/// Keeps whether it plays and its settings.
	public class ParticleSystem : Component
	{
		bool playing;
		public float startSize = 1, emissionRate = 10;
		public Color startColor = Color.white;
		public void Pause() { playing = false; }
	}
}

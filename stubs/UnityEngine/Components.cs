// Stand-in for the Unity engine's rendering, camera, animation, audio and effect components (UnityEngine): they keep the state
// set on them and nothing more. Camera math (ScreenPointToRay, WorldToScreenPoint) is plain perspective math.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; }
		public Material(Shader shader) { this.shader = shader; }
		public void SetColor(string prop, Color c) { if (prop == "_Color") color = c; props[prop] = c; }
		public Color GetColor(string prop) { object v; return prop == "_Color" ? color : props.TryGetValue(prop, out v) ? (Color)v : Color.black; }
		public void SetFloat(string prop, float v) { props[prop] = v; }
		public float GetFloat(string prop) { object v; return props.TryGetValue(prop, out v) ? (float)v : 0; }
		public void SetTexture(string prop, Texture t) { if (prop == "_MainTex") mainTexture = t; props[prop] = t; }
		public bool HasProperty(string prop) { return true; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
	}

	public class MeshFilter : Component
	{
		public Mesh mesh, sharedMesh;
	}

	public class Renderer : Component
	{
		[SerializeField] bool m_Enabled = true;
		[SerializeField] Material[] m_Materials = { new Material() };
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool isVisible = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public bool receiveShadows = true;
		public Material material { get { return m_Materials.Length > 0 ? m_Materials[0] : null; } set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return m_Materials; } set { m_Materials = value; } }
		public Material[] sharedMaterials { get { return m_Materials; } set { m_Materials = value; } }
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
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; }
	public class LineRenderer : Renderer
	{
		public Vector3[] points = new Vector3[2];
		public void SetPosition(int index, Vector3 p) { if (index >= points.Length) Array.Resize(ref points, index + 1); points[index] = p; }
		public void SetVertexCount(int count) { Array.Resize(ref points, count); }
		public void SetWidth(float start, float end) { }
		public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class Texture : Object
	{
		public int width, height;
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	/// A texture of the given size; EncodeToJPG gives a real, blank JPEG image.
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public void SetPixel(int x, int y, Color c) { }
		public Color GetPixel(int x, int y) { return Color.black; }
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public byte[] EncodeToJPG() { return EncodeToJPG(75); }
		public byte[] EncodeToJPG(int quality) { return Encode(System.Drawing.Imaging.ImageFormat.Jpeg); }
		public byte[] EncodeToPNG() { return Encode(System.Drawing.Imaging.ImageFormat.Png); }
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

	public class RenderTexture : Texture { }

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth, orthographicSize = 5, aspect = 16f / 9f;
		public bool orthographic;
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public RenderTexture targetTexture;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(g => g.GetComponent<Camera>() != null && g.GetComponent<Camera>().enabled);
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}
		public static Camera[] allCameras { get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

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
		public Vector3 ScreenToWorldPoint(Vector3 p) { return ScreenPointToRay(p).GetPoint(p.z); }
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public void Render() { }
	}

	public class Light : Behaviour
	{
		public float intensity = 1, range = 10;
		public Color color = Color.white;
		public LightShadows shadows;
	}
	public enum LightShadows { None, Hard, Soft }

	public class LODGroup : Component
	{
		public bool enabled = true;
		public int lodCount = 1;
		public void ForceLOD(int index) { }
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }
	public class Canvas : Behaviour
	{
		public Camera worldCamera;
		public RenderMode renderMode;
		public int sortingOrder;
		public float planeDistance = 100, scaleFactor = 1;
		public bool overrideSorting;
	}

	public struct AnimatorStateInfo
	{
		internal string stateName;
		public float normalizedTime, length;
		public bool IsName(string name) { return stateName == name; }
	}

	public class RuntimeAnimatorController : Object { }

	/// Keeps the parameters and the state last played.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public float speed = 1;
		public bool applyRootMotion;
		public RuntimeAnimatorController runtimeAnimatorController;
		/// Not in Unity: the state last played and the triggers set, in order.
		public string currentState = "";
		public readonly List<string> triggers = new List<string>();
		public void SetBool(string name, bool v) { parameters[name] = v; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && (bool)v; }
		public void SetFloat(string name, float v) { parameters[name] = v; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) ? (float)v : 0; }
		public void SetInteger(string name, int v) { parameters[name] = v; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) ? (int)v : 0; }
		public void SetTrigger(string name) { parameters[name] = true; triggers.Add(name); }
		public void ResetTrigger(string name) { parameters.Remove(name); }
		public void Play(string state) { currentState = state; }
		public void Play(string state, int layer) { currentState = state; }
		public void Play(string state, int layer, float normalizedTime) { currentState = state; }
		public void CrossFade(string state, float duration) { currentState = state; }
		/// Not in Unity: the length every state's clip is given (there are no clips here).
		public float clipLength = 3;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { stateName = currentState, length = clipLength }; }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
		public void Rebind() { }
	}

	public class AnimationClip : Object
	{
		public float length = 1;
		public bool legacy = true;
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time, normalizedTime, weight, length = 1;
		public bool enabled;
		public WrapMode wrapMode;
		public AnimationClip clip;
	}
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	/// Legacy animation: keeps its states and the one playing; a non-looping state ends after its length.
	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode;
		string playing;
		float startedAt;
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public void AddClip(AnimationClip c, string name) { this[name].clip = c; this[name].length = c.length; }
		public bool Play() { return Play(clip != null ? clip.name : "default"); }
		public bool Play(string name) { playing = name; startedAt = Time.time; return true; }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name, PlayMode mode) { return Play(name); }
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fade) { Play(name); }
		public void Stop() { playing = null; }
		public void Stop(string name) { if (playing == name) playing = null; }
		public bool isPlaying { get { return playing != null && IsPlaying(playing); } }
		public bool IsPlaying(string name)
		{
			if (playing != name) return false;
			AnimationState s = this[name];
			return s.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || Time.time - startedAt < s.length / Math.Max(1e-3f, Math.Abs(s.speed));
		}
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
		public AnimationState PlayQueued(string name) { if (playing == null) Play(name); return this[name]; }
	}
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AudioClip : Object
	{
		public float length = 1;
		public int samples, frequency = 44100, channels = 1;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
		}
	}

	/// Plays nothing; keeps the clip, volume and whether it plays (a clip that does not loop ends after its length).
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1, spatialBlend, minDistance = 1, maxDistance = 500, panStereo;
		public bool loop, mute, playOnAwake = true, ignoreListenerPause;
		public float time;
		/// Not in Unity: the clips played with PlayOneShot, in order.
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		bool playing;
		float startedAt;
		public bool isPlaying
		{
			get { return playing && go.activeInHierarchy && (loop || clip == null || Time.unscaledTime - startedAt < clip.length); }
		}
		public void Play() { playing = true; startedAt = Time.unscaledTime; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void UnPause() { playing = true; }
		public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	/// Keeps whether it plays and its settings.
	public class ParticleSystem : Component
	{
		bool playing;
		public float startLifetime = 5, startSpeed = 5, startSize = 1, duration = 5, playbackSpeed = 1, emissionRate = 10;
		public Color startColor = Color.white;
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public int maxParticles = 1000, particleCount;
		public bool isPlaying { get { return playing; } }
		public bool isStopped { get { return !playing; } }
		public bool isPaused { get { return false; } }
		public void Play() { playing = true; }
		public void Play(bool withChildren) { foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.playing = true; }
		public void Stop() { playing = false; }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in withChildren ? GetComponentsInChildren<ParticleSystem>() : new[] { this }) p.playing = false; }
		public void Pause() { playing = false; }
		public void Clear() { particleCount = 0; }
		public void Emit(int count) { particleCount += count; }
		public void Simulate(float t) { }
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		public MainModule main { get { return new MainModule { system = this }; } }
		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get { return system.enableEmission; } set { system.enableEmission = value; } }
		}
		public struct MainModule
		{
			internal ParticleSystem system;
			public bool loop { get { return system.loop; } set { system.loop = value; } }
			public float duration { get { return system.duration; } }
		}
	}
}

// Stand-in for the Unity engine: cameras, renderers, materials, textures, meshes, audio, particles and physics that hold what they are given.
using System;
using System.Collections.Generic;
namespace UnityEngine {
	/// <summary>
	/// Imitates Unity's rendering, audio, particle and physics classes as objects that mostly hold
	/// what they are given. Cameras project points through their transform, and materials keep
	/// their properties in a dictionary. Textures hold a pixel array that can be written out as
	/// PNG, and audio sources and particle systems advance their own time in Tick.
	/// </summary>
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Camera : Behaviour {
		public static Camera current;
		public static Camera main { get { foreach (Camera c in allCameras) if (c.CompareTag("MainCamera")) return c; return null; } }
		public static Camera[] allCameras { get { List<Camera> l = new List<Camera>(); foreach (Object o in FindObjectsOfType(typeof(Camera))) if (((Camera)o).enabled) l.Add((Camera)o); return l.ToArray(); } }
		public float orthographicSize = 5, fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;
		public Color backgroundColor = Color.black;
		public RenderTexture targetTexture;
		public float aspect { get { return pixelWidth / pixelHeight; } }
		public float pixelWidth { get { return Screen.width * rect.width; } }
		public float pixelHeight { get { return Screen.height * rect.height; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }
		// Projection through this camera's transform: orthographic, or perspective by fieldOfView.
		public Vector3 WorldToViewportPoint(Vector3 p) {
			Vector3 l = transform.InverseTransformPoint(p);
			float hh = orthographic ? orthographicSize : Math.Max(l.z, 1e-4f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector3(0.5f + l.x / (2 * hh * aspect), 0.5f + l.y / (2 * hh), l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) {
			float hh = orthographic ? orthographicSize : Math.Max(v.z, 1e-4f) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return transform.TransformPoint(new Vector3((v.x - 0.5f) * 2 * hh * aspect, (v.y - 0.5f) * 2 * hh, v.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which renders the camera's view.
		/// </summary>
		public void Render() { }
	}

	public class Shader : Object {
		static readonly Dictionary<string, object> globals = new Dictionary<string, object>();
		/// <summary>
		/// Gives a new shader for any name in this stub, unlike Unity, which returns null for a
		/// shader it cannot find.
		/// </summary>
		public static Shader Find(string n) { return new Shader { name = n }; }
		public static void SetGlobalFloat(string n, float v) { globals[n] = v; }
		public static void SetGlobalVector(string n, Vector4 v) { globals[n] = v; }
		public static void SetGlobalColor(string n, Color v) { globals[n] = v; }
		public static void SetGlobalTexture(string n, Texture v) { globals[n] = v; }
		public static float GetGlobalFloat(string n) { object v; return globals.TryGetValue(n, out v) && v is float ? (float)v : 0; }
		public static Vector4 GetGlobalVector(string n) { object v; return globals.TryGetValue(n, out v) && v is Vector4 ? (Vector4)v : Vector4.zero; }
		public int renderQueue = 2000;
		public bool isSupported = true;
	}
	public class Material : Object {
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Shader shader;
		public int renderQueue = 2000;
		public Material() { }
		public Material(Shader s) { shader = s; name = s == null ? "" : s.name; }
		public Material(Material m) { shader = m.shader; name = m.name; props = new Dictionary<string, object>(m.props); renderQueue = m.renderQueue; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		T Get<T>(string n, T d) { object v; return props.TryGetValue(n, out v) && v is T ? (T)v : d; }
		public bool HasProperty(string n) { return props.ContainsKey(n); }
		public void SetColor(string n, Color c) { props[n] = c; }
		public Color GetColor(string n) { return Get(n, Color.white); }
		public void SetFloat(string n, float v) { props[n] = v; }
		public float GetFloat(string n) { return Get(n, 0f); }
		public void SetInt(string n, int v) { props[n] = (float)v; }
		public void SetVector(string n, Vector4 v) { props[n] = v; }
		public Vector4 GetVector(string n) { return Get(n, Vector4.zero); }
		public void SetTexture(string n, Texture t) { props[n] = t; }
		// A texture never set reads as a blank placeholder (of the default size).
		public Texture GetTexture(string n) { return Get<Texture>(n, null) ?? new Texture { name = n }; }
		public void SetTextureScale(string n, Vector2 v) { props[n + "_ST"] = v; }
		public Vector2 GetTextureScale(string n) { return Get(n + "_ST", Vector2.one); }
		public void SetTextureOffset(string n, Vector2 v) { props[n + "_Off"] = v; }
		public Vector2 GetTextureOffset(string n) { return Get(n + "_Off", Vector2.zero); }
	}

	public class Texture : Object {
		public int width = 64, height = 64, anisoLevel;
		public FilterMode filterMode = FilterMode.Bilinear;
	}
	public class Texture2D : Texture {
		Color[] pixels;
		public TextureFormat format = TextureFormat.RGBA32;
		public Texture2D() : this(64, 64) { }
		public Texture2D(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
		public Texture2D(int w, int h, TextureFormat f, bool mip) : this(w, h) { format = f; }
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c; }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void SetPixels(Color[] c) { Array.Copy(c, pixels, Math.Min(c.Length, pixels.Length)); }
		public void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }
		public void Apply() { }
		public void Apply(bool mip) { }
		// Copies from the active render texture, which holds no pixels here: the area reads as blank.
		public void ReadPixels(Rect r, int dx, int dy) {
			for (int y = 0; y < (int)r.height; y++) for (int x = 0; x < (int)r.width; x++) SetPixel(dx + x, dy + y, Color.clear);
		}
		public void ReadPixels(Rect r, int dx, int dy, bool mip) { ReadPixels(r, dx, dy); }
		/// <summary>
		/// Returns true for any non-empty data without decoding it or changing the size or pixels,
		/// unlike Unity, which decodes the image and resizes the texture.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		// A PNG of the pixels (8-bit RGBA, no filter, stored deflate blocks).
		public byte[] EncodeToPNG() {
			System.IO.MemoryStream raw = new System.IO.MemoryStream();
			for (int y = height - 1; y >= 0; y--) {
				raw.WriteByte(0);
				for (int x = 0; x < width; x++) { Color32 c = pixels[y * width + x]; raw.WriteByte(c.r); raw.WriteByte(c.g); raw.WriteByte(c.b); raw.WriteByte(c.a); }
			}
			System.IO.MemoryStream z = new System.IO.MemoryStream();
			using (System.IO.Compression.ZLibStream zs = new System.IO.Compression.ZLibStream(z, System.IO.Compression.CompressionLevel.Fastest, true)) raw.WriteTo(zs);
			System.IO.MemoryStream png = new System.IO.MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			Be(ihdr, 0, (uint)width); Be(ihdr, 4, (uint)height); ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr); Chunk(png, "IDAT", z.ToArray()); Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void Be(byte[] b, int o, uint v) { b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v; }
		static void Chunk(System.IO.Stream s, string type, byte[] data) {
			byte[] b = new byte[12 + data.Length];
			Be(b, 0, (uint)data.Length);
			for (int i = 0; i < 4; i++) b[4 + i] = (byte)type[i];
			Array.Copy(data, 0, b, 8, data.Length);
			uint crc = 0xffffffff;
			for (int i = 4; i < 8 + data.Length; i++) { crc ^= b[i]; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1; }
			Be(b, 8 + data.Length, ~crc);
			s.Write(b, 0, b.Length);
		}
	}
	public class RenderTexture : Texture {
		public static RenderTexture active;
		public int depth;
		public RenderTexture() { }
		public RenderTexture(int w, int h, int d) { width = w; height = h; depth = d; }
		public static RenderTexture GetTemporary(int w, int h, int d = 0) { return new RenderTexture(w, h, d); }
		public static void ReleaseTemporary(RenderTexture t) { }
		public bool Create() { return true; }
		public void Release() { }
	}
	public class Sprite : Object { public Texture2D texture; public Rect rect; }
	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateNormals() { }
		public void RecalculateBounds() { }
	}
	public class MeshFilter : Component {
		public Mesh sharedMesh;
		/// <summary>
		/// Returns the shared mesh itself (creating one only when none is set), unlike Unity, which
		/// gives this filter its own copy of the shared mesh.
		/// </summary>
		public Mesh mesh { get { return sharedMesh ?? (sharedMesh = new Mesh { name = name }); } set { sharedMesh = value; } }
	}
	public class Renderer : Component {
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public Material[] sharedMaterials = new Material[0];
		public int sortingOrder, lightmapIndex = -1;
		public string sortingLayerName = "Default";
		public bool castShadows, receiveShadows, isVisible = true;
		public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { sharedMaterials = new[] { value }; } }
		/// <summary>
		/// The getter returns the shared material itself, unlike Unity, which instantiates a copy
		/// for this renderer.
		/// </summary>
		public Material material {
			get { if (sharedMaterial == null) sharedMaterial = new Material { name = name }; return sharedMaterial; }
			set { sharedMaterial = value; }
		}
		/// <summary>
		/// Returns the shared array itself, unlike Unity, which returns copies of the materials.
		/// </summary>
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform[] bones = new Transform[0]; }
	public class ParticleSystemRenderer : Renderer { public Mesh mesh; }
	public class TextMesh : Component { public string text = ""; public Color color = Color.white; public int fontSize; public float characterSize = 1; }

	public class AudioClip : Object { public float length; public int samples, channels = 1, frequency = 44100; }
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1, pitch = 1, time;
		public bool loop, mute, playOnAwake = true, isPlaying;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		void Awake() { if (playOnAwake && clip != null) Play(); }
		public void Play() { isPlaying = clip != null; time = 0; }
		/// <summary>
		/// The delay is ignored in this stub: playback starts at once, unlike Unity.
		/// </summary>
		public void Play(ulong delay) { Play(); }
		public void PlayOneShot(AudioClip c) { oneShots.Add(c); }
		/// <summary>
		/// The volume scale is ignored in this stub; only the clip is recorded.
		/// </summary>
		public void PlayOneShot(AudioClip c, float volumeScale) { oneShots.Add(c); }
		public void Stop() { isPlaying = false; time = 0; }
		public void Pause() { isPlaying = false; }
		internal override void Tick(float dt) { if (!isPlaying) return; time += dt * pitch; if (clip != null && time >= clip.length) { if (loop) time = 0; else Stop(); } }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which creates a temporary object that plays the
		/// clip.
		/// </summary>
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
	}

	public class ParticleSystem : Component {
		public struct Particle {
			public Vector3 position, velocity, angularVelocity3D, rotation3D;
			public float lifetime, startLifetime, size, rotation, angularVelocity;
			public Color32 color;
			public uint randomSeed;
		}
		Particle[] alive = new Particle[0];
		public float time, duration = 5, startDelay, startLifetime = 5, startSpeed = 5, startSize = 1, startRotation, emissionRate = 10, playbackSpeed = 1, gravityModifier;
		public bool loop = true, playOnAwake = true, isPlaying, isPaused, enableEmission = true;
		public int maxParticles = 1000;
		public Color startColor = Color.white;
		public int particleCount { get { return alive.Length; } }
		public bool isStopped { get { return !isPlaying && !isPaused; } }
		void Awake() { if (playOnAwake) Play(false); }
		ParticleSystem[] Tree(bool children) { return children ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play() { Play(true); }
		public void Play(bool children) { foreach (ParticleSystem p in Tree(children)) { if (!p.isPaused) p.time = 0; p.isPlaying = true; p.isPaused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool children) { foreach (ParticleSystem p in Tree(children)) { p.isPlaying = false; p.isPaused = false; } }
		public void Pause() { Pause(true); }
		public void Pause(bool children) { foreach (ParticleSystem p in Tree(children)) { p.isPlaying = false; p.isPaused = true; } }
		public void Clear() { Clear(true); }
		public void Clear(bool children) { foreach (ParticleSystem p in Tree(children)) p.alive = new Particle[0]; }
		/// <summary>
		/// Only advances time in this stub, unlike Unity, which also simulates the particles over
		/// that time.
		/// </summary>
		public void Simulate(float t) { time += t; }
		public void Emit(int count) { List<Particle> l = new List<Particle>(alive); for (int i = 0; i < count && l.Count < maxParticles; i++) l.Add(new Particle { position = transform.position, lifetime = startLifetime, startLifetime = startLifetime, size = startSize, color = startColor }); alive = l.ToArray(); }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool children) { foreach (ParticleSystem p in Tree(children)) if (p.isPlaying || p.alive.Length > 0) return true; return false; }
		public int GetParticles(Particle[] buf) { int n = Math.Min(buf.Length, alive.Length); Array.Copy(alive, buf, n); return n; }
		public void SetParticles(Particle[] buf, int n) { alive = new Particle[Math.Max(0, Math.Min(n, buf.Length))]; Array.Copy(buf, alive, alive.Length); }
		// Time runs while playing; a system that does not loop stops at the end of its duration. Particles age and die.
		internal override void Tick(float dt) {
			if (isPlaying) { time += dt * playbackSpeed; if (time >= duration) { if (loop) time -= duration; else { time = duration; isPlaying = false; } } }
			// No particles are emitted over time in this stub, unlike Unity, which emits by
			// emissionRate; only Emit and SetParticles add particles.
			if (alive.Length == 0) return;
			List<Particle> l = new List<Particle>();
			foreach (Particle p in alive) { Particle q = p; q.lifetime -= dt; q.position += q.velocity * dt; if (q.lifetime > 0) l.Add(q); }
			alive = l.ToArray();
		}
	}

	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}
	public struct LayerMask {
		static readonly Dictionary<string, int> layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		// Layers beyond the built-in ones are numbered from 8 in the order their names are first asked for.
		public static int NameToLayer(string n) {
			lock (layers) {
				int v;
				if (string.IsNullOrEmpty(n)) return -1;
				// Unknown names get a new layer here, unlike Unity, which returns -1 for a name
				// not set up in the project.
				if (!layers.TryGetValue(n, out v)) { v = 8 + Math.Max(0, layers.Count - 5); if (v > 31) return -1; layers[n] = v; }
				return v;
			}
		}
		public static string LayerToName(int l) { lock (layers) foreach (KeyValuePair<string, int> p in layers) if (p.Value == l) return p.Key; return ""; }
		public static int GetMask(params string[] names) { int m = 0; foreach (string n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}
	public class Collider : Component {
		bool on = true;
		public bool enabled { get { return on; } set { on = value; } }
		public bool isTrigger;
	}
	public class BoxCollider : Collider { public Vector3 center, size = Vector3.one; }
	// No physics world: casts hit nothing.
	public static class Physics {
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Vector3 o, Vector3 d) { return false; }
		public static bool Raycast(Vector3 o, Vector3 d, float dist, int mask = -1) { return false; }
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 o, Vector3 d, out RaycastHit hit, float dist, int mask = -1) { hit = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Vector3 o, Vector3 d, float dist = float.PositiveInfinity, int mask = -1) { return new RaycastHit[0]; }
		public static Collider[] OverlapSphere(Vector3 p, float r, int mask = -1) { return new Collider[0]; }
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { }
	}

	public static class Graphics {
		// Copies the source's size into the destination; there are no pixels to copy.
		public static void Blit(Texture src, RenderTexture dst) { if (src != null && dst != null) { dst.width = src.width; dst.height = src.height; } }
		public static void Blit(Texture src, RenderTexture dst, Material m, int pass = -1) { Blit(src, dst); }
	}
	public static class Gizmos {
		public static Color color = Color.white;
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawWireCube(Vector3 c, Vector3 s) { }
		public static void DrawCube(Vector3 c, Vector3 s) { }
		public static void DrawWireSphere(Vector3 c, float r) { }
		public static void DrawSphere(Vector3 c, float r) { }
	}
	public static class QualitySettings {
		static int level = 2;
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int antiAliasing, vSyncCount, pixelLightCount = 1;
		public static float shadowDistance = 40;
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int l) { level = Mathf.Clamp(l, 0, names.Length - 1); }
		public static void SetQualityLevel(int l, bool expensive) { SetQualityLevel(l); }
	}
	public static class RenderSettings {
		public static bool fog;
		public static Color fogColor = Color.gray, ambientLight = Color.gray;
		public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300;
		public static Material skybox;
	}
	public class LightmapData { public Texture2D lightmapFar, lightmapNear; }
	public class TextAsset : Object {
		readonly byte[] data;
		public TextAsset() : this(new byte[0]) { }
		public TextAsset(byte[] data) { this.data = data; }
		public TextAsset(string text) { data = System.Text.Encoding.UTF8.GetBytes(text); }
		public byte[] bytes { get { return (byte[])data.Clone(); } }
		public string text {
			get {
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}
		public override string ToString() { return text; }
	}
}

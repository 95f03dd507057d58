// Stand-in for the Unity engine (UnityEngine): type skeleton, filled in by the engine stand-in files.
using System;
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine {
  public static partial class Time { public static float deltaTime, realtimeSinceStartup; }
  public static partial class Mathf { public static int RoundToInt(float f) { return 0; } }
  public static partial class Random { }
  public static partial class Debug { }
  public static partial class Application { }
  public static partial class Screen { }
  public static partial class Physics { }
  public static partial class PlayerPrefs { }
  public static partial class Input { }
  public static partial class QualitySettings { }
  public static partial class RenderSettings { }
  public static partial class Resources { public static T Load<T>(string p) where T : Object { return null; } }
  public static partial class Graphics { }
  public static partial class Gizmos { }
  public static partial class RectTransformUtility { }
  public partial struct Vector2 { }
  public partial struct Vector3 { public float x, y, z; public static Vector3 back; public static Vector3 operator *(Vector3 a, float d) { return a; } }
  public partial struct Vector4 { }
  public partial struct Quaternion { }
  public partial struct Color { }
  public partial struct Rect { }
  public partial struct RaycastHit { }
  public partial struct LayerMask { }
  public partial struct UIVertex { }
  public enum PlayMode { None }
  public enum KeyCode { None }
  public enum WrapMode { None }
  public enum AnimationCullingType { None }
  public partial class Animation : Component { }
  public partial class Collider : Component { }
  public partial class Animator : Component { }
  public partial class Camera : Component { public RenderTexture targetTexture; }
  public partial class Renderer : Component { }
  public partial class AudioSource : Component { }
  public partial class ParticleSystem : Component { public struct Particle{} }
  public partial class MeshFilter : Component { }
  public partial class TextMesh : Component { }
  public partial class BoxCollider : Collider { }
  public partial class MeshRenderer : Renderer { }
  public partial class SkinnedMeshRenderer : Renderer { }
  public partial class ParticleSystemRenderer : Renderer { }
  public partial class RectTransform : Transform { }
  public partial class Texture2D : Texture { }
  public partial class RenderTexture : Texture { public RenderTexture(int w, int h, int d) { } public void Release() { } }
  public partial class AndroidJavaClass : AndroidJavaObject { }
  public partial class WaitForSeconds : YieldInstruction { }
  public partial class WaitForEndOfFrame : YieldInstruction { }
  public partial class WaitForFixedUpdate : YieldInstruction { }
  public partial class WWW : YieldInstruction { }
  public partial class AudioClip : Object { }
  public partial class Texture : Object { }
  public partial class Material : Object { }
  public partial class Shader : Object { }
  public partial class TextAsset : Object { }
  public partial class Mesh : Object { }
  public partial class AnimationClip : Object { }
  public partial class Sprite : Object { }
  public partial class ScriptableObject : Object { }
  public partial class AnimationState { }
  public partial class AnimationCurve { }
  public partial class LightmapData { }
  public partial class AndroidJavaObject { }
  public partial class WWWForm { }
  public partial class YieldInstruction { }
  public partial class Coroutine { }
  public class SerializeFieldAttribute : Attribute {  }
  public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public class RequireComponentAttribute : Attribute { public RequireComponentAttribute(System.Type t) { } }
  public class HideInInspectorAttribute : Attribute {  }
  public class AddComponentMenuAttribute : Attribute { public AddComponentMenuAttribute(string menu) { } }
  public class ExecuteInEditModeAttribute : Attribute {  }
  public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
  public interface ICanvasRaycastFilter { }
  public partial class Object {
    public string name;
    public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
    public static void Destroy(Object o) { }
    public static void Destroy(Object o, float t) { }
    public static void DestroyImmediate(Object o) { }
    public static void DontDestroyOnLoad(Object o) { }
    public static T Instantiate<T>(T o) where T : Object { return o; }
    public static Object Instantiate(Object o, Vector3 p, Quaternion r) { return o; }
    public static T FindObjectOfType<T>() where T : Object { return null; }
  }
  public partial class Component : Object {
    public GameObject gameObject;
    public Transform transform;
    public T GetComponent<T>() { return default(T); }
    public T GetComponentInChildren<T>() { return default(T); }
    public T[] GetComponentsInChildren<T>() { return null; }
    public T GetComponentInParent<T>() { return default(T); }
  }
  public partial class Behaviour : Component { public bool enabled; }
  public partial class MonoBehaviour : Behaviour {
    public Coroutine StartCoroutine(IEnumerator e) { return null; }
    public void StopAllCoroutines() { }
    public void Invoke(string m, float t) { }
  }
  public sealed partial class GameObject : Object {
    public GameObject() { } public GameObject(string n) { name = n; }
    public Transform transform;
    public T GetComponent<T>() { return default(T); }
    public T AddComponent<T>() where T : Component { return default(T); }
    public void SetActive(bool b) { }
    public bool activeSelf, activeInHierarchy;
  }
  public partial class Transform : Component, IEnumerable {
    public IEnumerator GetEnumerator() { yield break; }
    public Vector3 position, localPosition, localScale;
    public Transform parent;
    public Transform Find(string n) { return null; }
    public void LookAt(Transform t) { } public void LookAt(Vector3 p) { }
  }
}
namespace UnityEngine.UI { public partial class MaskableGraphic : UnityEngine.MonoBehaviour { protected virtual void OnFillVBO(System.Collections.Generic.List<UnityEngine.UIVertex> v){} } public partial class ScrollRect : UnityEngine.MonoBehaviour { } }
namespace UnityEngine.Events { public delegate void UnityAction(); }

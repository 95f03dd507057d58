using UnityEngine;

/// <summary>
/// A camera that draws one 3D target into a shared render texture, for UI textures to show.
/// </summary>
public class RenderCamera : MonoBehaviour
{
	static RenderCamera s_instance;
	static RenderTexture s_texture;

	/// <summary>
	/// The texture the camera draws into; made on first use.
	/// </summary>
	public static RenderTexture renderTexture
	{
		get
		{
			if (s_texture == null)
			{
				s_texture = new RenderTexture(512, 512, 16);
			}
			return s_texture;
		}
	}

	/// <summary>
	/// Points the camera at obj (placed under it); it looks at lookAt when given.
	/// </summary>
	public static void setTarget(CamTarget target, Transform obj, Transform lookAt)
	{
		if (s_instance == null)
		{
			GameObject go = new GameObject("RenderCamera");
			go.AddComponent<Camera>().targetTexture = renderTexture;
			s_instance = go.AddComponent<RenderCamera>();
		}
		CommonFunctions.ResetTransform(s_instance.transform, obj);
		s_instance.transform.localPosition = Vector3.back * 10f;
		if (lookAt != null)
		{
			s_instance.transform.LookAt(lookAt);
		}
	}

	/// <summary>
	/// Frees the texture and the camera.
	/// </summary>
	public static void releaseTexture()
	{
		if (s_texture != null)
		{
			s_texture.Release();
			s_texture = null;
		}
		if (s_instance != null)
		{
			Destroy(s_instance.gameObject);
			s_instance = null;
		}
	}
}

using UnityEngine;

public class CollectReplace : MonoBehaviour {

	public void OnRefreshAsset(VersionCollect vc)
	{

		Debug.Log ("OnRefreshAsset");
		//what we do is just to replace the mesh and its texture

		MeshFilter filter = GetComponent<MeshFilter>();
		// Null or destroyed mesh keeps the current one.
		if (filter && vc.PropMesh) {
			filter.mesh = vc.PropMesh;
		}
		
		MeshRenderer renderer = GetComponent<MeshRenderer>();
		if (renderer && vc.PropTexture) {
			// Writing sharedMaterial changes the texture on every renderer using this material,
			// not only this object.
			renderer.sharedMaterial.mainTexture = vc.PropTexture;
		}
		
		gameObject.transform.position = vc.offsetPos;
		
	}
}

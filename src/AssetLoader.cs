using System.Collections;
using UnityEngine;

/// <summary>
/// Loads an object by name for code that runs LoadAsset as a coroutine: the downloaded bundle of
/// that name when there is one, else the prefab built into Resources. loadedGameObject is null
/// when neither exists.
/// </summary>
public class AssetLoader : System.IDisposable
{
    public GameObject loadedGameObject { get; protected set; }

    public IEnumerator LoadAsset(string assetName)
    {
        loadedGameObject = null;
        GameObject fromBundle = null;
        yield return AssetBundleManager.Instance.LoadABAsync(assetName, go => fromBundle = go);
        if (fromBundle != null)
        {
            loadedGameObject = fromBundle;
            yield break;
        }
        loadedGameObject = Resources.Load<GameObject>(assetName);
        if (loadedGameObject == null)
        {
            Debugger.LogError("asset not found : " + assetName);
        }
    }

    /// <summary>
    /// Lets go of the loaded object.
    /// </summary>
    public void Dispose()
    {
        loadedGameObject = null;
    }
}

/*
 * Static helpers that load prefabs and textures from Unity's Resources folders, instantiate a
 * prefab under a parent with given local position, scale and rotation, and destroy objects, asking
 * Unity to unload unused assets afterwards.
 */
using UnityEngine;

public class LoadResources : MonoBehaviour
{
	/// <summary>
	/// Defaults are a local position of zero, a scale of one and no rotation.
	/// </summary>
	public static GameObject GetResourceObject(string path, Transform parent)
	{
		return GetResourceObject(path, parent, Vector3.zero, Vector3.one, Vector3.zero);
	}
	
	public static GameObject GetResourceObject(string path, Transform parent, Vector3 pos, Vector3 scal)
	{
		return GetResourceObject(path, parent, pos, scal, Vector3.zero);
	}
	
	public static GameObject GetResourceObject(string path, Transform parent, Vector3 pos, Vector3 scal, Vector3 eulerAngles)
	{
		// A missing resource is logged by GetResource and yields null here, so callers must check
		// the result.
		GameObject obj = GetResource(path);
		if (obj == null)
		{
			return null;
		}
		
		GameObject tmp = Instantiate(obj) as GameObject;
		// The parent is set first, so the values that follow are applied relative to the parent.
		tmp.transform.parent = parent;
		tmp.transform.localPosition = pos;
		tmp.transform.localScale = scal;
		tmp.transform.localEulerAngles = eulerAngles;
		return tmp;
	}
	
	public static GameObject GetResource(string path)
	{
		GameObject obj = Resources.Load(path) as GameObject;
		if (obj == null)
		{
			Debug.LogError("Resources 中没有找到资源： " + path);
			return null;
		}
		return obj;
	}

    /// <summary>
    /// Same as the full overload, except that local scale is not assigned.
    /// </summary>
    public static GameObject GetResourceObjectNoScal(string path, Transform parent, Vector3 pos, Vector3 eulerAngles)
    {
        GameObject obj = GetResource(path);
        if (obj == null)
        {
            return null;
        }

        GameObject tmp = Instantiate(obj) as GameObject;
        tmp.transform.parent = parent;
        tmp.transform.localPosition = pos;
        tmp.transform.localEulerAngles = eulerAngles;
        return tmp;
    }

	public static Texture GetResourceTexture2D(string path)
	{
		// Unlike GetResource, this logs nothing and returns null when the asset is missing or is
		// not a Texture.
		return Resources.Load(path) as Texture;
	}
	
	public static void DestoryObject(GameObject obj)
	{
		// Null input is ignored, so neither Destroy nor the unload call runs.
		if (obj == null)
		{
			return;
		}
		Destroy(obj);
		Resources.UnloadUnusedAssets();
	}
    //调用此方法  自动销毁场景中没有用到的资源
    public static void UnloadUnusedAssets()
    {
        Resources.UnloadUnusedAssets();
        System.GC.Collect();  //回收没有引用的内存
    }
}

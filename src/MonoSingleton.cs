/*
 * Lazily resolves one shared component of type T per closed generic type, first by searching the
 * scene and then by creating a holder object that survives scene loads. All four methods share the
 * cached static, and DestroyInstance clears both the instance and any created holder.
 */
using System;
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : Component
{
	private static T _instance;

	private static GameObject _attachGameObject = null;

	public static T GetInstance()
	{
		if (_instance == null)
		{
			_instance = UnityEngine.Object.FindObjectOfType<T>();
			if (_instance == null)
			{
				GameObject holder = new GameObject(typeof(T).Name);
				UnityEngine.Object.DontDestroyOnLoad(holder);
				_instance = holder.AddComponent<T>();
				// The holder is parented under a scene object named MonoSingletonRoot only if one
				// exists, and otherwise stays at the scene root.
				GameObject root = GameObject.Find("MonoSingletonRoot");
				if (root != null)
				{
					holder.transform.parent = root.transform;
				}
				_attachGameObject = holder;
			}
		}
		return _instance;
	}

	public static void DestroyInstance()
	{
		if (_instance != null)
		{
			UnityEngine.Object.Destroy(_instance.gameObject);
		}
		_instance = null;
		if (_attachGameObject != null)
		{
			UnityEngine.Object.Destroy(_attachGameObject);
		}
		_attachGameObject = null;
	}

	/// <summary>
	/// Searches the scene like GetInstance but returns null instead of creating a holder when
	/// nothing is found.
	/// </summary>
	public static T GetInstanceWithoutCreate()
	{
		if (_instance == null)
		{
			_instance = UnityEngine.Object.FindObjectOfType<T>();
		}
		return _instance;
	}

	/// <summary>
	/// Does no scene search, so it stays false until a getter has cached an instance.
	/// </summary>
	public static bool HasInstance()
	{
		return _instance != null;
	}
}

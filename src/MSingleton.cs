using UnityEngine;

/// <summary>
/// Base of the game's managers: Instance is the living instance, else the scene's object of
/// type T, else a new GameObject with a T.
/// </summary>
public class MSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
			}
			if (_instance == null)
			{
				_instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// The first instance is kept across scene loads; a later duplicate destroys its object.
	/// </summary>
	public virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
		}

		if (_instance != this)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}
}

/*
 * Spawns popups by type under a scene object tagged PopupContainer. The container is looked up on
 * Awake and again after each level load. CreatePopup instantiates the matching prefab there and
 * calls Show, and OnPopupHided destroys a popup once it has finished hiding.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupManager : MSingleton<PopupManager>
{
	//Base popup container
	public Transform popupContainer;
	public System.Collections.Generic.List<BasePopup> popupReferences;

	public GameObject waitingScreenPrefab;

	public GameObject infoPopupRef;

	// Use this for initialization
	public override void Awake()
	{
		base.Awake();
		FindPopupContainer();
	}

	public void OnLevelWasLoaded(int level)
	{
		// Only the object that is the current Instance repeats the container lookup.
		if (PopupManager.Instance == this)
			FindPopupContainer();
	}

	void FindPopupContainer()
	{
		var containerObject = GameObject.FindGameObjectWithTag("PopupContainer");
		popupContainer = containerObject != null ? containerObject.transform : null;

		if (popupContainer == null)
			Debug.LogError("Can't find popup container!");
	}

	public void OnPopupHided(BasePopup popup)
	{
		Destroy(popup.gameObject);
	}

	public void CreatePopup<T>(PopupType type, T data)
	{
		if (popupContainer == null)
		{
			Debug.LogError("Can't find popup container!");
			return;
		}

		// SingleOrDefault throws if two references share a type. If none matches, it gives null
		// and the error below is logged.
		var popupRef = popupReferences.SingleOrDefault(o => o.Type == type);

		if (popupRef != null)
		{
			var prefab = Instantiate(popupRef, popupContainer);
			var popup = prefab.GetComponent<BasePopup>();
			popup.Show(data, this);
		}
		else
		{
			Debug.LogError("Can't find popup reference!");
		}
	}
}

/*
 * Shows one popup at a time from the object tagged UIPopups. ChangeState records the state,
 * deactivates every child of that object, then activates the child matching the state. Pause is
 * the only state and maps to the child named Pause. InstantiatePopup activates an existing object
 * rather than creating one.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIPopupManager : MonoBehaviour
{
	public enum UIPopup
	{
        Pause
	}

	public UIPopup CurrentState { get; private set; }
    private static UIPopupManager _instance;
    public static UIPopupManager Instance
    {
        get { return _instance; }
        set { _instance = value; }
    }
    private void Awake()
    {
        Instance = this;
    }

	public void ChangeState(UIPopup poup, bool changingUsingBackButton = false)
	{
		CurrentState = poup;
		CloseAllPopups ();
		HandleInstantiateSpecificPopup(poup);
	}
		
	private void HandleInstantiateSpecificPopup(UIPopup popup)
	{
	
		switch (popup)
		{
		case UIPopup.Pause:
				InstantiatePopup(GameObject.FindGameObjectWithTag("UIPopups").transform.FindChild("Pause").gameObject);
			break;
		default:
			throw new System.ArgumentOutOfRangeException("popup state");
		}

	}

	public void InstantiatePopup(GameObject popup)
	{
		    popup.SetActive(true);
        try
        {
            // If there is no Options child, FindChild returns null and the access throws; the
            // empty catch swallows that, so the popup still shows.
            popup.transform.FindChild("Options").gameObject.SetActive(false);
        }
        catch{}
	}

	private void CloseAllPopups()
	{
		var UIPopupsTransform = GameObject.FindGameObjectWithTag("UIPopups").transform;
		foreach(Transform popup in UIPopupsTransform)
		{
			popup.gameObject.SetActive(false);
		}
	}

     
}

/*
 * Runs the nickname popup. The OK button is wired only while this object is enabled, CheckGoodName
 * enables the button for non-empty text, and confirming stores the name, enables GetRealDateTime
 * and closes the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PressNickName : MonoBehaviour 
{

    public Text nickName;
    public Button oK;

	void OnEnable () 
    {
        oK.onClick.AddListener(PressButtonOK);
	}

	void OnDisable () 
    {
        oK.onClick.RemoveListener(PressButtonOK);
	}
	
	public void CheckGoodName () 
    {
        if (nickName.text != string.Empty)
        {
            oK.interactable = true;
        }
        else
        {
            oK.interactable = false;
        }
	}

    public void PressButtonOK()
    {
        PlayerDataManager.Instance.PlayerName = nickName.text;
        UIResources.Instance.PlayerStatsPrefab.GetComponent<GetRealDateTime>().enabled = true;    
        UIResources.Instance.PressNamePopUp.SetActive(false);
        
    }
}

/*
 * Popup that reports whether a Facebook or Twitter share succeeded. It sets its message text, and
 * it switches the listed objects on for success or off for failure. It then shows itself and hides
 * after two seconds, or earlier when Escape is pressed. Each Show call restarts the two-second
 * timer.
 */
using System.Collections;
using GameSDK;
using UnityEngine;
using UnityEngine.UI;

// Сообщение об успешном постинге в FB\Twitter
public class SharingInfoPanelPopup : MonoBehaviour
{
    public enum SharingInfoType
    {
        FAILED,
        SUCCESSFULL
    }
    
    public GameObject[] objectsToDisable;
    public Text shareTextInfo;

    void Update()
    {
        // Update only runs while the popup is active, so Escape only acts when it is shown.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Hide();
        }
    }

    public void Show(SharingInfoType sharingType, SocialType socialType)
    {
        switch (sharingType)
        {
            case SharingInfoType.SUCCESSFULL:

                // A social type other than FB or TWITTER leaves the text from the previous call
                // unchanged.
                if (socialType == SocialType.FB)
                {
                    shareTextInfo.text = "SHARE TO FACEBOOK SUCCESSFULL";
                }
                else if (socialType == SocialType.TWITTER)
                {
                    shareTextInfo.text = "SHARE TO TWITTER SUCCESSFULL";
                }

                foreach (var obj in objectsToDisable)
                    obj.SetActive(true);
                break;
            case SharingInfoType.FAILED:

                if (socialType == SocialType.FB)
                {
                    shareTextInfo.text = "SHARE TO FACEBOOK FAILED";
                }
                else if (socialType == SocialType.TWITTER)
                {
                    shareTextInfo.text = "SHARE TO TWITTER FAILED";
                }
                    foreach (var obj in objectsToDisable)
                        obj.SetActive(false);
                break;
        }

        gameObject.SetActive(true);
        // Cancels any earlier timer, so a second Show within two seconds stays up a full two
        // seconds.
        StopAllCoroutines();
        StartCoroutine(HidePopupDelay());
    }

    IEnumerator HidePopupDelay()
    {
        yield return new WaitForSeconds(2f);
        Hide();
    }

    private void Hide()
    {
        // Deactivating the object also stops its coroutines, so a pending timer cannot fire after
        // an Escape close.
        gameObject.SetActive(false);
    }
}

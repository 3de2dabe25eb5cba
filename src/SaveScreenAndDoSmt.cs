using System.Collections;
using UnityEngine;

/// <summary>
/// Takes a picture of the screen at the end of the frame it is enabled in, so the sharing buttons
/// post what the player saw. Sharing destroys the texture it was given, so each enable takes a new
/// one.
/// </summary>
public class SaveScreenAndDoSmt : MonoBehaviour
{
    public static Texture2D Screenshot;

    void OnEnable()
    {
        StartCoroutine(TakeScreenshot());
    }

    IEnumerator TakeScreenshot()
    {
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        Screenshot = texture;
    }
}

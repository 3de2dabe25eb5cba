/*
 * Loads the named scene asynchronously and shows its progress each frame as a rounded percentage;
 * for example, progress 0.456 displays "Loading 46%".
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LoadingScenes : MonoBehaviour
{
    public Text procText;
    private int pRounded;

    void Start()
    {
        StartCoroutine("launchLevel");
    }

    IEnumerator launchLevel()
    {
        AsyncOperation asyncLoadLevel = Application.LoadLevelAsync("DESERT DAN 30");
        while (!asyncLoadLevel.isDone)
        {
            pRounded = Mathf.RoundToInt(asyncLoadLevel.progress * 100);
            procText.text = "Loading " + pRounded.ToString() + "%";
            yield return true;
        }
    }
}

/*
 * Drives a four-segment level display for the setting named by the parent object: Music, Sound,
 * SFX or SENSITIVITY. On enable it collects children 1 to 4 as segments and draws the stored
 * value. DrawPart maps a 0 to 1 value to how many segments to hide. SetParts shows them and
 * applies a stepped value. SetVolume writes that value to an AudioSource and PlayerPrefs, or to
 * the player profile for sensitivity.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SoundSliders : MonoBehaviour
{
    public Image dynamic;

    AudioSource source;

    /// <summary>
    /// Filled in OnEnable from children 1 to 4; child 0 is not a segment.
    /// </summary>
    Transform[] sliders= new Transform[4];

    static Dictionary<string, int> vh;
    static Dictionary<string, int> vi;

    /// <summary>
    /// Example: 0.6 is above 0.5 but not 0.75, so one segment is hidden and the value becomes 0.75.
    /// Zero or below hides all four and sets 0.
    /// </summary>
    public void DrawPart(float value)
    {
        if (value > 0.75f)
        {
            SetParts(0, 1f);
        }
        else if (value > 0.5f)
        {
            SetParts(1, 0.75f);
        }
        else if (value > 0.25f)
        {
            SetParts(2, 0.5f);
        }
        else if (value > 0)
        {
            SetParts(3, 0.25f);
        }
        else SetParts(4, 0);
 
    }

    void OnEnable()
    {
        for (var i = 1; i <= 4; i++)
        {
            sliders[i-1] = transform.GetChild(i);
        }
        Draw(gameObject.transform.parent.name);
    }
    /// <summary>
    /// parts counts segments hidden from the end. With 1, segments 0 to 2 stay on, segment 3 goes
    /// off, and all four go off at 4.
    /// </summary>
    public void SetParts(int parts, float value)
    {
        for (var i = 0; i < sliders.Length - parts; i++)
        {
            sliders[i].gameObject.SetActive(true);
        }
        for (var i = sliders.Length - parts; i < sliders.Length; i++)
        {
            sliders[i].gameObject.SetActive(false);
        }
        if (dynamic)
        {
            // The icon turns red only when every segment is hidden, which is the zero level.
            if (parts == sliders.Length)
            {
                dynamic.color = new Color(1, 0, 0);
            }
            else dynamic.color = new Color(1f, 1f, 1f);
        }
        SetVolume(value);
    }

	public void SetVolume(float value)
    {
	    if (gameObject.transform.parent.name != "SENSITIVITY")
	    {
		    
		    // The source plays at 80 percent of the stepped value, while detectAS stores the
		    // unscaled value in PlayerPrefs.
		    detectAS(gameObject.transform.parent.name,value).volume = value*0.8f;
	    }
	    else
	    {
		    PlayerDataManager.Instance.Sencitivity = value;
		    PlayerDataManager.Instance.SavePlayersProfileData();
	    }
    }

	/// <summary>
	/// For a name outside the three cases, source keeps the AudioSource from the previous call,
	/// which is null if no earlier call matched.
	/// </summary>
	public AudioSource detectAS(string name,float soundValue)
    {
		switch (name)
		{
			case "Music":
				source = MainAudioManager.Instance.backSource;
                PlayerPrefs.SetFloat("volumeMusic",soundValue);
                // Reads back the value just written, so the manager's field equals the saved
                // preference.
                MainAudioManager.Instance.volumeMusic = PlayerPrefs.GetFloat("volumeMusic");
				break;
			case "Sound":
				source = MainAudioManager.Instance.volumeSource;
                PlayerPrefs.SetFloat("volumeSound", soundValue);
                MainAudioManager.Instance.volumeSound = PlayerPrefs.GetFloat("volumeSound");
				break;
			case "SFX":
				source = MainAudioManager.Instance.sfxSource;
                PlayerPrefs.SetFloat("volumeSFX", soundValue);
                MainAudioManager.Instance.volumeSFX = PlayerPrefs.GetFloat("volumeSFX");
				break;
		}

	    // Called on every volume change, so each step is written to disk at once.
	    PlayerPrefs.Save();
		return source;
    }

    public void Draw(string name)
    {
	    switch (name)
	    {
			case "Music":
                DrawPart(PlayerPrefs.GetFloat("volumeMusic"));
				break;
			case "Sound":
                DrawPart(PlayerPrefs.GetFloat("volumeSound"));
				break;
			case "SFX":
				DrawPart(PlayerPrefs.GetFloat("volumeSFX"));
				break;
			case "SENSITIVITY":
				DrawPart(PlayerDataManager.Instance.Sencitivity);
				break;
		}
    }

    public void Restore()
    {
        // The key comes from the parent name, for example volumeMusic. Sensitivity is reset too,
        // whichever slider this is. Draw then turns 0.49 into the third band, applying 0.5 with
        // two segments shown.
        var key = "volume" + gameObject.transform.parent.name;
        PlayerPrefs.SetFloat(key,0.49f);
	    PlayerDataManager.Instance.Sencitivity = 0.49f;
        Draw(gameObject.transform.parent.name);
    }

 
}

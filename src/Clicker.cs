/*
 * Holds menu button helpers and a tap detector that plays the menu click sound. Each frame it
 * scans all touches and records where a touch began. When a touch ends within 25 pixels of that
 * start while the EventSystem has a Button selected, it plays the click outside gameplay. The
 * tutorial openers load level 3 and then raise a GameStateManager flag.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Clicker : MonoBehaviour {

	Touch _touch;
	private int _touchId;
    /// <summary>
    /// One field is shared by all touches, so with several fingers the latest Began sets it.
    /// </summary>
    Vector2 startPos;
    public void OpenTutorialChangeLevel()
    {
        GameStateManager.Instance.LoadLVL(3);
        GameStateManager.Instance.CangeLevel = true;
    }
    public void OpenTutorialOptions()
    {
        GameStateManager.Instance.LoadLVL(3);
        GameStateManager.Instance.Options = true;
    }

    public void Quit()
    {
        Application.Quit(); // quit
    }

    void Start () 
	{
    }

	void Update () 
	{
		for(_touchId = 0; _touchId < Input.touches.Length; _touchId++)
		{
			_touch = Input.touches[_touchId];
			if (_touch.phase == TouchPhase.Began)
            {
                startPos = _touch.position;
            }

			if(_touch.phase == TouchPhase.Ended)
            {
                // The distance is in screen pixels. For example, a start at (100,100) and an end
                // at (110,115) give about 18, which counts as a tap.
                float dist = Vector3.Distance(startPos, _touch.position);
                if (dist < 25)
                {
                    if (EventSystem.current.currentSelectedGameObject != null && EventSystem.current.currentSelectedGameObject.GetComponent<Button>())
                        CLick("Click");
                }
            }
        }
	}
    public void CLick(string soundName) 
	{
        if (UIStateManager.Instance.CurrentState != UIStateManager.UIState.Game)
        {
            MainAudioManager.Instance.PlayGameMenuSound(soundName);
        }
	}
}

/*
 * Sets a Text or Image colour to pressedColor on press and restores the colour saved at that press
 * on release; isText picks which component is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class UniButtonPressed : MonoBehaviour
{

    public bool isText;
    public Color pressedColor;
    private Color _currentColor;

    public void PressButton()
    {
        if (isText)
        {
            // Saved on every press, so two presses without a release store pressedColor and the
            // original colour is lost.
            _currentColor = gameObject.GetComponent<Text>().color;
            gameObject.GetComponent<Text>().color = pressedColor;
        }
        else
        {
            _currentColor = gameObject.GetComponent<Image>().color;
            gameObject.GetComponent<Image>().color = pressedColor;
        }

    }

    public void UnpressButton()
    {
        if (isText)
        {
            // Without an earlier PressButton this applies the default Color, transparent black.
            gameObject.GetComponent<Text>().color = _currentColor;
        }
        else
        {
            gameObject.GetComponent<Image>().color = _currentColor;
        }

    }
}

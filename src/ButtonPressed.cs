/*
 * Switches a UI Text between black and white. ChangeColor(true) sets black and raises a held flag
 * that only Unholded clears. While that flag is up, ChangeInColor keeps restoring black.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonPressed : MonoBehaviour {

    bool holded = false;

    public void ChangeColor ( bool white)
    {
        if (white)
        {
            gameObject.GetComponent<Text>().color = new Color(0, 0, 0);
            holded = true;
        }
        else
        {
            gameObject.GetComponent<Text>().color = new Color(1, 1, 1);
        }
    }

    /// <summary>
    /// Chooses the color from the held flag alone, not from the last ChangeColor argument.
    /// </summary>
    public void ChangeInColor()
    {
        if (holded)
        {
            gameObject.GetComponent<Text>().color = new Color(0, 0, 0);
        }
        else
        {
            gameObject.GetComponent<Text>().color = new Color(1, 1, 1);
        }
    }
    public void Unholded()
    {
        holded = false;
    }
}

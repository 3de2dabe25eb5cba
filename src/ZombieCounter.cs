/*
 * Caches its Text component on start and turns itself off if there is none. While signal is set
 * and timeNextSpown is clear, each frame it counts the children of
 * UIGameResources.Instance.Signals tagged "Signal" into sig; with signal clear the frame has no
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;



public class ZombieCounter : MonoBehaviour {

    public Text _text;
    public bool signal = false;
    public bool timeNextSpown = false;
   
    int sig = 0;

    void Start () 
    {
        _text = GetComponent<Text>();
        if (!_text)
        {
            enabled = false;
            return;
        }
    }
    private void Update()
    {
        if (!signal)
        {
            if (UIGameResources.Instance.ZombiesSpawns)
            {
            }
        }
        else
        { 
            if (UIGameResources.Instance.Signals && !timeNextSpown)
            {
                sig = 0;
                for (int i = 0; i < UIGameResources.Instance.Signals.childCount; i++)
                {
                    if (UIGameResources.Instance.Signals.GetChild(i).CompareTag("Signal"))
                    {
                        sig++;
                    }
                }
            }
        }
    }


}

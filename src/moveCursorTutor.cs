/*
 * Animates a tutorial pointer in Update using unscaled time, so it keeps moving while
 * Time.timeScale is 0. A hand bobs its anchored y between about 0 and -20 at 85 units per second.
 * An arrow pulses its scale between about 1.0 and 1.3 at 1.2 per second on all axes.
 */
using UnityEngine;

public class moveCursorTutor : MonoBehaviour {
   
    public bool isArrow = false; //   true - стрелка, false - рука
    
    /// <summary>
    /// True means moving up or growing; it flips once a limit is passed.
    /// </summary>
    private bool _moveBeck = true;

    private float speed = 85.0f; //Скорость движения объекта вверх-вних (руки) в данном скрипте фиксированная

    void Update () {

        if (!isArrow)
        {
            //если не Стрелка - рука
            if (!_moveBeck) //идем вниз
            {


                // The limit is tested before the step, so the hand ends slightly past it; at 60
                // fps one step is about 1.4 units.
                if (GetComponent<RectTransform>().anchoredPosition.y >= -20f)
                    GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, speed * Time.unscaledDeltaTime);
                else
                    _moveBeck = true;

            }
            else //идет вверх
            {
               if (GetComponent<RectTransform>().anchoredPosition.y <= 0f)
                    GetComponent<RectTransform>().anchoredPosition += new Vector2(0, speed * Time.unscaledDeltaTime);
                else
                    _moveBeck = false;
            }

        }
        else
        {
            //если - Стрелка
            if (!_moveBeck) //идем вниз
            {
                if (GetComponent<RectTransform>().localScale.y >= 1.0f)
                    GetComponent<RectTransform>().localScale -= new Vector3(Time.unscaledDeltaTime * 1.2f, Time.unscaledDeltaTime * 1.2f, Time.unscaledDeltaTime * 1.2f);
                else
                    _moveBeck = true;
            }
            else
            {
                if (GetComponent<RectTransform>().localScale.y <= 1.3f)
                    GetComponent<RectTransform>().localScale += new Vector3(Time.unscaledDeltaTime * 1.2f, Time.unscaledDeltaTime * 1.2f, Time.unscaledDeltaTime * 1.2f);
                else
                    _moveBeck = false;
                
            }
        }

    }
}

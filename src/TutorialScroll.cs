/*
 * Runs a paged tutorial moved by a Scrollbar. On enable it pads the page layout according to
 * screen aspect ratio. CheckValues fades the skip button out and the play button in as the value
 * nears 0. When a drag ends, ChangeState waits 0.3 s and then animates the value in tenth-size
 * steps to the nearest page stop: 1, 0.75, 0.5, 0.25 or 0.001. Setting changing to true during a
 * drag cuts a running animation short.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class TutorialScroll : MonoBehaviour
{
    private Scrollbar _scrollbar;
    private Image _skipButtonImage;
    private Image _playButtonImage;

    public GameObject skipButton;
    public GameObject playButton;

    public Text skipButtonText;
    public Text playButtonText;

    public bool changing;
    private double coef;
    public VerticalLayoutGroup pages;

    /// <summary>
    /// Top and bottom padding keyed by aspect ratio rounded to one decimal; wider screens get less.
    /// </summary>
    Dictionary<double, int> screenCoef = new Dictionary<double, int>
    {
        {1.2d, 300},
        {1.3d, 200},
        {1.5d, 100},
        {1.6d, 75},
        {1.8d, 0},
    };

    private void OnEnable()
    {
        _scrollbar = gameObject.GetComponent<Scrollbar>();
        _skipButtonImage = skipButton.GetComponent<Image>();
        _playButtonImage = playButton.GetComponent<Image>();

        // For example, 1920x1080 gives 1.777…, which rounds to 1.8 and padding 0. A ratio missing
        // from the table takes the nearest entry's padding, so 2.0 takes 1.8's 0.
        coef = Math.Round((float) Screen.width/Screen.height, 1);
        // For example, 1920x1080 gives 1.777…, which rounds to 1.8 and padding 0. A ratio that is
        // not in the table takes the nearest key, so 2.0 uses 1.8.
        coef = screenCoef.Keys.OrderBy(k => Math.Abs(k - coef)).First();
        pages.padding.bottom = screenCoef[coef];
        pages.padding.top = screenCoef[coef];
    }

    public void CheckValues()
    {
        if (_scrollbar.value < 0.2f)
        {
            playButton.SetActive(true);

            // Worked at value 0.1: play alpha is (0.2 - 0.1) * 5 = 0.5 and skip alpha is 1 - 0.1 *
            // 10 = 0. Skip fades twice as fast as play appears.
            _playButtonImage.color = new Color(1f, 1f, 1f, (0.2f - _scrollbar.value)*5);
            _skipButtonImage.color = new Color(1f, 1f, 1f, 1 - (0.2f - _scrollbar.value) * 10);

            skipButtonText.color = new Color(1f, 0f, 0f,1 - (0.2f - _scrollbar.value) * 10);
            playButtonText.color = new Color(1f, 1f, 1f, (0.2f - _scrollbar.value) * 5);

            if (_scrollbar.value < 0.025)
            {
                skipButton.SetActive(false);
            }
            else skipButton.SetActive(true);
        }
        else
        {
            // Above 0.2 the skip button is reset to full opacity in case an earlier fade left it
            // faded.
            skipButton.SetActive(true);

            _skipButtonImage.color = new Color(1f, 1f, 1f);
            skipButtonText.color = new Color(1f, 0f, 0f);
           
            playButton.SetActive(false);

        }
    }

    public void SetValues(float value, float controlValue)
    {
        StartCoroutine(MoveScrollbar(value, controlValue));
    }

    IEnumerator MoveScrollbar(float value, float controlValue)
    {
        // A tenth of the distance per step, each after at least 0.01 s of unscaled time. Going
        // from 0.7 to 0.75 the step is 0.005.
        float step = (controlValue - value) / 10;
        if (value > controlValue)
        {
            while (_scrollbar.value > controlValue)
            {
                // changing is set by ChangeState(true), so a new drag stops the animation at its
                // next pass.
                if (changing)
                {
                    break;
                }

                yield return new WaitForSecondsRealtime(0.01f);
                _scrollbar.value += step;
            }
            yield return new WaitForSecondsRealtime(0.01f);
            // Whether the loop finished or broke on changing, the value ends exactly at
            // controlValue, which removes any overshoot from the last step.
            _scrollbar.value = controlValue;
        }
        else
        {
            while (_scrollbar.value < controlValue)
            {
                if (changing)
                {
                    break;
                }
                yield return new WaitForSecondsRealtime(0.01f);
                _scrollbar.value += step;
            }
            yield return new WaitForSecondsRealtime(0.01f);
            _scrollbar.value = controlValue;
        }
    }

    public void ChangeState(bool state)
    {
        changing = state;
        // Only releasing the drag (false) starts snapping; true just marks a drag in progress.
        if (!state)
        {
            StartCoroutine(EndMoveScrollbar(state));
        }
    }

    IEnumerator EndMoveScrollbar(bool state)
    {
        yield return new WaitForSecondsRealtime(0.3f);
        // Example: 0.7 is above 0.6 and at most 0.83, so it snaps to 0.75. Anything from 0 to 0.15
        // goes to 0.001 rather than 0.
        if (_scrollbar.value > 0.83f && _scrollbar.value <= 1)
        {
            SetValues(_scrollbar.value, 1);
                
        }
        else if (_scrollbar.value > 0.6f && _scrollbar.value <= 0.83f)
        {
            SetValues(_scrollbar.value,0.75f);
        }
        else if (_scrollbar.value >0.4f && _scrollbar.value <= 0.6f)
        {
            SetValues(_scrollbar.value,0.5f);
        }
        else if (_scrollbar.value > 0.15f && _scrollbar.value <= 0.4f)
        {
            SetValues(_scrollbar.value,0.25f);
        }
        else if (_scrollbar.value >= 0f && _scrollbar.value <= 0.15f)
        {
            SetValues(_scrollbar.value, 0.001f);
        }
    }
}

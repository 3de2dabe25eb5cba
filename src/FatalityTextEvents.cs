using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the game's fatality texts (kill streaks, combos, power-ups, fails) one after another,
/// each for showTime seconds of unscaled time, and keeps the round's fail flags.
/// </summary>
public class FatalityTextEvents : MonoBehaviour
{
    public enum AnimState
    {
        DOUBLE_KILL,
        TRIPPLE_KILL,
        BLOODY_MESS,
        MEGA_KILL,
        MONSTER_KILL,
        GODLIKE,
        PULVERISED,
        HEAD_TWISTER,
        FIREBALL,
        BARBACUE_TIME,
        HOOKER_ON_FIRE,
        FAIL,
        EPIC_FAIL,
        ZEUS_BLACK,
        SMUSHBALL,
        SLOW_TIME
    }

    /// <summary>
    /// Set once a FAIL or EPIC_FAIL text was shown this round: the player hurt the human.
    /// </summary>
    [HideInInspector]
    public bool _falBoo;

    /// <summary>
    /// While set, the round's cash is paid at game over.
    /// </summary>
    [HideInInspector]
    public bool _fali = true;

    [HideInInspector]
    public int zombieKillingCounter;

    public Text text;
    public float showTime = 1.5f;

    private Queue<AnimState> _queue = new Queue<AnimState>();
    private bool _showing;

    void Awake()
    {
        if (text == null)
        {
            text = GetComponentInChildren<Text>();
        }
        if (text != null)
        {
            text.enabled = false;
        }
    }

    /// <summary>
    /// Disabling stops the texts, so the queue starts over when enabled again.
    /// </summary>
    void OnDisable()
    {
        _queue.Clear();
        _showing = false;
        if (text != null)
        {
            text.enabled = false;
        }
    }

    public void AddAnimation(AnimState state)
    {
        if (state == AnimState.FAIL || state == AnimState.EPIC_FAIL)
        {
            _falBoo = true;
        }
        _queue.Enqueue(state);
        if (!_showing)
        {
            StartCoroutine(ShowTexts());
        }
    }

    /// <summary>
    /// A headshot kill: counts it for the round and the player and flashes the headshot sign; the record is
    /// kept at game over.
    /// </summary>
    public void HeadShot()
    {
        PlayerStatsBehaviour.Instance.headshots++;
        PlayerStatsBehaviour.Instance.headshotInGame++;
        PlayerDataManager.Instance.headshots++;
        StartCoroutine(ShowHeadShot(UIGameResources.Instance.GameScreen.headShotSprite));
    }

    IEnumerator ShowTexts()
    {
        _showing = true;
        while (_queue.Count > 0)
        {
            AnimState state = _queue.Dequeue();
            if (text != null)
            {
                text.text = state.ToString().Replace('_', ' ');
                text.enabled = true;
            }
            yield return WaitUnscaled(showTime);
            if (text != null)
            {
                text.enabled = false;
            }
        }
        _showing = false;
    }

    IEnumerator ShowHeadShot(GameObject sign)
    {
        if (sign == null)
        {
            yield break;
        }
        sign.SetActive(true);
        yield return WaitUnscaled(showTime);
        sign.SetActive(false);
    }

    IEnumerator WaitUnscaled(float seconds)
    {
        float end = Time.unscaledTime + seconds;
        while (Time.unscaledTime < end)
        {
            yield return null;
        }
    }
}

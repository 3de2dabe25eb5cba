/*
 * Counts down a revive offer and then either ends the game or revives through a rewarded ad.
 * Update subtracts unscaled time from timeToSave while no ad is showing. Once the value drops
 * below zero it calls ToGameOver, unless ToSaveDan was chosen first.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhatALuckyPopup : MonoBehaviour
{
    public float timeToSave = 10;
    public Text textTime;
    bool _gameOver;
    bool _toGameOver;
    bool _isShowAds;

    public GameObject Pause;
    public GameObject reloadButton;

    public bool isUsedRevive;

    void Start()
    {
        Pause.SetActive(false);

    }

    public void ToGameOver()
    {
        isUsedRevive = true;
        if (UIGameResources.Instance.FatalityTextPrefab._falBoo)
        {
            UIGameResources.Instance.FatalityTextPrefab._fali = false;
        }
        GameStateManager.Instance.ChangeState(GameStateManager.GameState.GameOver, false);
        this.gameObject.SetActive(false);
    }

    public void ToSaveDan()
    {
        isUsedRevive = true;
        
        UIGameResources.Instance.FatalityTextPrefab._fali = true;
        // _toGameOver keeps the countdown from ending the game. _isShowAds halts the countdown
        // until the ad callback runs, which takes three seconds off _currentTime, pauses and
        // revives.
        _toGameOver = true;
        _isShowAds = true;
        AdsManager.Instance.ShowRewardedAd(() => {
            _isShowAds = false;
            PlayerDataManager.Instance._currentTime = PlayerDataManager.Instance._currentTime.AddSeconds(-3);
            GameManager.Instance.Pause();
            UIGameResources.Instance.Human.GetComponent<HumanBehaviour>().RecieveDan();
        });
    }
    public void IsInteractReloadButton(bool disable)
    {
        if (disable)
        {
            reloadButton.GetComponent<UnityEngine.UI.Button>().interactable = false;
            reloadButton.GetComponent<SwipeNextWeapon>().enabled = false;
            
        }
        else
        {
            reloadButton.GetComponent<UnityEngine.UI.Button>().interactable = true;
            reloadButton.GetComponent<SwipeNextWeapon>().enabled = true;
        }
            
    }

    void Update()
    {
        if (!_isShowAds && !_gameOver)
        {
            // Unscaled time keeps the countdown running while the game's time scale is paused; the
            // cast truncates, so 9.7 shows 9 and -0.5 shows 0.
            timeToSave -= Time.unscaledDeltaTime;
            textTime.text = ((int)(timeToSave)) + string.Empty;
            if (timeToSave < 0 && !_toGameOver)
            {
                ToGameOver();
                _gameOver = true;
            }
        }
    }
}

/*
 * When a collider whose DamageToZombie has health above zero enters this trigger, a one-time
 * sequence starts, guarded by the static isSex flag that OnEnable resets. After one second, it
 * shows the Cenzure UI object and calls StartSex on the parent HumanBehaviour. Unless the game is
 * already over, it then plays zombieKillHeroSound at zero volume on the AudioSource under that UI
 * object. About 2.5 seconds later, it either pauses the game for the adrenaline screen or waits
 * out the clip and switches to GameOver.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class CenzureTrigger : MonoBehaviour {

  public AudioClip zombieKillHeroSound;
  public AudioClip[] rapeSounds;

  private bool isShown;

  /// <summary>
  /// Static, so the flag is shared by every instance: one running sequence blocks all triggers
  /// until OnEnable or the adrenaline branch clears it.
  /// </summary>
  public static bool isSex;

  void OnEnable()
  {
    isSex = false;
  }

  void OnTriggerEnter(Collider other)
  {
    if(other.GetComponent<DamageToZombie>() != null)
    {
      if(other.GetComponent<DamageToZombie>().CurrentHealth > 0)
      {
        if(isSex == false)
        {
          isSex = true;
          StartCoroutine(StartSex());
        }
      }
    } 
  }

  IEnumerator StartSex()
  {
    yield return new WaitForSeconds(1f);

    PlayAudioSex();
    gameObject.GetComponentInParent<HumanBehaviour>().StartSex();

  }

  void ShowCenzure()
  {
    
  }

  void PlayAudioSex()
  {
    UIGameResources.Instance.Cenzure.SetActive(true);
    AudioSource audioSource = UIGameResources.Instance.Cenzure.GetComponentInChildren<AudioSource>();
    if(GameStateManager.Instance.CurrentState != GameStateManager.GameState.GameOver)
    {
    StartCoroutine(PlayRandomRapesound(audioSource));
    }
  }

  IEnumerator PlayRandomRapesound(AudioSource audioSource)
  { 
    yield return new WaitForSeconds(1f);

    audioSource.clip = zombieKillHeroSound;
    audioSource.volume = 0;
    audioSource.Play();

    yield return new WaitForSeconds(1.5f);
    // rand runs from 0 to 99, so rand < 20 is a 20% chance.
    int rand = Random.Range(0,100);
    if (PlayerDataManager.Instance.AdrenalineShot == false)
    {
      if (Advertisement.isSupported && Advertisement.IsReady("rewardedVideo"))
      {
        // The adrenaline screen needs all of these: the shot flag unset, a ready rewarded video,
        // the 20% roll or a played-games counter of exactly 5, and FatalityTextPrefab._falBoo
        // false.
        if(rand < 20 || PlayerDataManager.Instance.CounterOfPlayedGameToAdrenaline == 5)
        {
          if(UIGameResources.Instance.FatalityTextPrefab._falBoo == false)
          {
            GameManager.Instance.Pause();
                PlayerDataManager.Instance.AdrenalineShowScreen();
                PlayerDataManager.Instance.AdrenalineShot = true;
                // Clearing the flag here lets a new sequence start after the adrenaline screen;
                // the GameOver branches leave it set.
                isSex = false;
          }
          else
          {
            // Waits one second less than the clip before GameOver, so a 4 s clip gives a 3 s wait.
            yield return new WaitForSeconds(audioSource.clip.length-1);
            GameStateManager.Instance.ChangeState(GameStateManager.GameState.GameOver, false);
          }
        }
        else
        {
          yield return new WaitForSeconds(audioSource.clip.length-1);
          GameStateManager.Instance.ChangeState(GameStateManager.GameState.GameOver, false);
        }
      }
      else
      {
        yield return new WaitForSeconds(audioSource.clip.length-1);
        GameStateManager.Instance.ChangeState(GameStateManager.GameState.GameOver, false);
      }
    }
    else
    {
      yield return new WaitForSeconds(audioSource.clip.length-1);
      GameStateManager.Instance.ChangeState(GameStateManager.GameState.GameOver, false);
    }

  }
}

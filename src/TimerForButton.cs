 /*
  * Shows the stored time for level id as minutes and seconds, and passes clicks on to the parent
  * LevelSelectScreen.
  */
 using UnityEngine;
using UnityEngine.UI;

public class TimerForButton : MonoBehaviour {
	public int id;
	public Text _text;
	bool click;

	void OnEnable () {
		click = false;
		if(_text){
            try
            {
                // A time of 125 seconds reads 02:05; any exception, such as a missing entry, shows
                // 0:00 instead.
                string time_minutes = Mathf.Floor(PlayerDataManager.Instance.LevelsTime[id] / 60).ToString("00");
                string time_sec = Mathf.Floor(PlayerDataManager.Instance.LevelsTime[id] % 60).ToString("00");
                _text.text = string.Format("{0}:{1}", time_minutes, time_sec);
            }
            catch
            {
                _text.text = "0:00";
            }
		}
	}

	public void ButtonClicked () {
		gameObject.transform.GetComponentInParent<LevelSelectScreen>().Level1ButtonClicked(id);
	}
}

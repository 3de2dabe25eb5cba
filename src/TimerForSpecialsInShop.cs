/*
 * A countdown for one special-offer object in the shop. Its start time is kept in PlayerPrefs
 * under the object's name as a DateTime.ToBinary string. When HoursBonusEnd hours have passed, the
 * object swaps itself for a random offer held in the parent's reserve list.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerForSpecialsInShop : MonoBehaviour
{
	private System.DateTime currentDate;
	public int HoursBonusEnd;
	public System.TimeSpan DailyBonusTimeSpan;
	public Text TimerText;
	private float HoursTS;
	private System.TimeSpan TSpan2;
	private string objIDInPlayerPrefs;
	private string bonusDate;
	private SpecialBonusesManager SBM;

	void Start ()
	{
		// The parent object must carry a SpecialBonusesManager, since ChangeBonus works on its
		// reserve list.
		SBM = gameObject.transform.parent.GetComponent<SpecialBonusesManager> ();
		DailyBonusTimeSpan = new System.TimeSpan (HoursBonusEnd, 0, 0);
		bonusDate = name;
	}

	void Update ()
	{
		TimerText.text = (TSpan2.Days + HoursTS * 24).ToString () + ":" + TSpan2.Minutes.ToString () + ":" + TSpan2.Seconds.ToString ();
		TimeBonus ();
	}

	private void TimeBonus ()
	{
		currentDate = System.DateTime.Now;
		long temp = 0;

		string tempString = PlayerPrefs.GetString (bonusDate);
		if (!string.IsNullOrEmpty (tempString)) {
			temp = System.Convert.ToInt64 (tempString);
		} else {
			// The first frame with no key writes the current time and counts from it.
			temp = System.DateTime.Now.ToBinary ();
			PlayerPrefs.SetString (bonusDate, temp.ToString ());
		}

		System.DateTime oldDate = System.DateTime.FromBinary (temp);

		System.TimeSpan difference = currentDate.Subtract (oldDate);
		// Remaining time is the duration minus the time elapsed. With HoursBonusEnd 24 and 25
		// hours elapsed the result is negative, so the offer is replaced.
		TSpan2 = DailyBonusTimeSpan - difference;

		if (TSpan2 > new System.TimeSpan (0, 0, 0)) {
			TimerText.text = TSpan2.ToString ();
			// Hours include whole days times 24 and no zero-padding is applied, so 1 day, 2 hours,
			// 5 minutes and 3 seconds shows as 26:5:3.
			TimerText.text = (TSpan2.Hours + TSpan2.Days * 24).ToString () + ":" + TSpan2.Minutes.ToString () + ":" + TSpan2.Seconds.ToString ();
		} else {
			ChangeBonus ();
		}
	}

	#region ChangeBonus
	public void ChangeBonus ()
	{
		// Draws from the reserve before adding this object, so it cannot pick itself. The chosen
		// offer gets a fresh start time, and then this object is parked in the reserve and
		// deactivated.
		if (SBM.BonusesInReserv.Count > 0) {
			int randomBonus = Random.Range (0, SBM.BonusesInReserv.Count);
			GameObject newOldObj = SBM.BonusesInReserv [randomBonus];
			newOldObj.SetActive (true);
			PlayerPrefs.SetString (newOldObj.name, System.DateTime.Now.ToBinary ().ToString ());
			SBM.BonusesInReserv.RemoveAt (randomBonus);
		}

		SBM.BonusesInReserv.Add (gameObject);
		gameObject.SetActive (false);	
	}
	#endregion
}

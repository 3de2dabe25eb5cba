/*
 * Shows a count as a row of child images named Part1, Part2 and so on: the Part images are first
 * reset to whitePoint, then Part1 through Part(count) are set to GreenPoint.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuletUi : MonoBehaviour
{
	public Button btn;
	private int _count;
	
	public Color  whitePoint = new Color(1,1,1,.7f);
	public Color GreenPoint = new Color(0, 1, 0, .7f);

	public void BuletValue(int count)
	{
		
		for (int i = 1; i < gameObject.transform.childCount; i++)
		{
			gameObject.transform.FindChild("Part"+i).GetComponent<Image>().color = whitePoint;
		}

		// Example: count 3 turns Part1, Part2 and Part3 green; count 0 leaves every reset image
		// white.
		for (int i = 1; i < count+1; i++)
		{
			gameObject.transform.FindChild("Part" + i).GetComponent<Image>().color = GreenPoint;
		}
	}
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}

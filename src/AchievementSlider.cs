/*
 * When enabled, builds one AchievementItem row under the "See_Achieved" child for every step of
 * every achievement in the chosen category. Before it builds an achievement's rows, it calls
 * CheckAchieve repeatedly until that returns false or the achievement reports complete.
 */
using System.Collections.Generic;
using UnityEngine;

public class AchievementSlider : MonoBehaviour
{
    public GameObject itemPrefab;

    public AchieveManager.AchieveCategory category;

    private List<Achievement> _achievList;
    private Transform parnt;

    private void OnEnable()
    {
        parnt = transform.FindChild("See_Achieved");
        _achievList = GameManager.Instance.AchieveManager.Achivments[category];
        foreach (var achieve in _achievList)
        {
            while (achieve.CheckAchieve() && !achieve.AchievmentComplete) { }
            for (var i = 0; i < achieve.StepsCount; i++)
            {
                var item = Instantiate(itemPrefab);
                item.transform.SetParent(parnt, false);
                item.GetComponent<RectTransform>().localScale = Vector3.one;
                item.GetComponent<AchievementItem>().Init(achieve, i);
            }
        }

    }
}

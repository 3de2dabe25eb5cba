/*
 * Fills one achievement row for a single step of an Achievement: its name, progress text,
 * description, cash and gold reward, and an eight-part colored progress bar. Init must run first,
 * because it stores the achievement and step that GetLootClick later reads. It also wires the
 * "Claim" child so that the pointer entering it runs the claim path. A claim goes through only
 * once the step is reached and its loot is not yet received. It then records the purchase, reports
 * progress, marks the loot received, refreshes the achievements screen and turns off the claim
 * controls.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AchievementItem : MonoBehaviour
{
    public Text AchieveName;

    public Text CurrentProgress;

    public Text Description;

    public Text Loot;

    public GameObject Gold;
    public GameObject BucksImg;

    public Button GetLootBtn;

    public Transform achievementSlider;

    private Achievement _achieveData;
    private int _step;
    /// <summary>
    /// Shared by every row and copied from PlayerDataManager on the first Init. DrawSlider reads
    /// indices 0 to 8, where index 8 is the unfilled color, so it needs at least nine entries.
    /// </summary>
    private static Color[] _sliderColors;
    private bool _claimed;

    public void Init(Achievement achieveData, int step)
    {
        try {
            if (_sliderColors == null) _sliderColors = PlayerDataManager.Instance.sliderColors;
            _achieveData = achieveData;
            _step = step;
            AchieveName.text = achieveData.GetDiffName(step);
            var statisticsValue = 0;
            // A reached step shows its target rather than the live statistic, so a statistic of
            // 150 against a target of 100 reads 100/100.
            if (achieveData.StepStatus(step))
            {
                statisticsValue = achieveData.GetTargetValue(step);
            }
            else
            {
                statisticsValue = achieveData.GetStatisticsValue();
            }
            var trigger = gameObject.transform.FindChild("Claim").GetComponent<EventTrigger>();
            var entry = new EventTrigger.Entry();
            entry.eventID = EventTriggerType.PointerEnter;
            // The listener fires on the pointer entering the Claim area, not on a click.
            // GetLootClick's own guard keeps repeated entries from claiming twice.
            entry.callback.AddListener((eventData) => { OnClickClaim(); });
            trigger.triggers.Add(entry);
            // There are three cases: loot already taken disables the button and hides Claim, a
            // closed but unclaimed step shows Claim, and any other step drops the row's
            // EventTrigger.
            if (achieveData.StepLootReceived(step))
            {
                GetLootBtn.interactable = false;
                gameObject.transform.FindChild("Claim").gameObject.SetActive(false);
                Destroy(gameObject.GetComponent<EventTrigger>());
            }
            else if (achieveData.Property.Steps[_step].closed)
            {
                gameObject.transform.FindChild("Claim").gameObject.SetActive(true);
            }
            else
            { 
                Destroy(gameObject.GetComponent<EventTrigger>());   
            }
            // A line break goes before the slash once (value + 10) * target reaches one million.
            // For example, 900 of 1000 gives 910000 and stays on one line, while 1000 of 1000
            // gives 1010000 and wraps.
            if ((statisticsValue + 10) * achieveData.GetTargetValue(step) >= 1000000)
                CurrentProgress.text = statisticsValue + "\n" + "/" + achieveData.GetTargetValue(step);
            else
                CurrentProgress.text = statisticsValue + "/" + achieveData.GetTargetValue(step);
            // A step with a nonzero seconds value uses the alternate description text.
            if (achieveData.Property.Steps[step].seconds != 0)
                Description.text = achieveData.GetOtherDescription(step);
            else
                Description.text = achieveData.GetDescription(step);
            Loot.text = GetMoney(achieveData.GetLoot(step));
            if (achieveData.GetLoot(step) > 0)
                Loot.text = GetMoney(achieveData.GetLoot(step));
            else
            {
                // With no cash reward, the bucks icon and amount are hidden. If there is gold, its
                // icon moves into the bucks icon's place.
                BucksImg.SetActive(false);
                Loot.gameObject.SetActive(false);
                if (achieveData.GetGold(step) > 0)
                {
                    Gold.GetComponent<RectTransform>().anchoredPosition = BucksImg.GetComponent<RectTransform>().anchoredPosition;
                }
            }
            if (achieveData.GetGold(step) > 0)
                Gold.GetComponentInChildren<Text>().text = achieveData.GetGold(step).ToString();
            else Gold.SetActive(false);
            // The fill percentage is value over target times 100, so 30 of 80 gives 37.5.
            DrawSlider(achievementSlider, 100f * statisticsValue / achieveData.GetTargetValue(step));
        } catch(System.Exception e)
        {
            // Any failure leaves the row partly filled and shows the exception message as its
            // title.
            AchieveName.text = e.Message;
        }
    }

    void OnClickClaim()
    {
        GetLootClick();
    }

    /// <summary>
    /// Above one million the value shows as whole millions, and from 10000 up as whole thousands.
    /// So 2500000 gives "2M", 45600 gives "45K", exactly 1000000 gives "1000K", and 9999 stays
    /// "9999".
    /// </summary>
    private string GetMoney(int cash)
    {
        var result = string.Empty;
        if (cash > 1000000)
            result = cash / 1000000 + "M";
        else if (cash >= 10000)
            result = cash / 1000 + "K";
        else result = cash.ToString();
        return result;
    }

    public void GetLootClick()
    {
        if (_achieveData.StepStatus(_step) && !_achieveData.StepLootReceived(_step))
        {
            Monitor.Instance.RegisterPurchase("achievements", _achieveData.Property.prop.ToString(),true, _achieveData.GetGold(_step),"gold");
            try
            {
                // A failed progress report is swallowed, so the loot is still granted below.
                ProfileController.Instance.ReportAchievementProgress(_achieveData.Property.Steps[_step].AchievementId, 100);
            }
            catch { }
            _achieveData.ReceiveLoot(_step);
            // The achievements screen is refreshed with SetData first, and then its count is
            // refreshed.
            UIResources.Instance.AchievementsScreenPrefab.GetComponent<AchievementsScreen>().SetData();
            GetLootBtn.interactable = false;
            gameObject.transform.FindChild("Claim").gameObject.SetActive(false);
            Destroy(gameObject.GetComponent<EventTrigger>());
			UIResources.Instance.AchievementsScreenPrefab.GetComponent<AchievementsScreen> ().GetAchiementsCount ();
        }
    }

    private void OnDisable()
    {
        // The row destroys its own GameObject whenever it is disabled, so AchievementSlider builds
        // fresh rows on each enable.
        Destroy(gameObject);
    }

    private Color GetColor(int part)
    {
        return _sliderColors[part];
    }

    /// <summary>
    /// The number of filled parts is floor(value / 12.5), and each filled part gets its own index
    /// color. So 37.5 or 40 fills Part1 to Part3, 100 fills all eight, and the rest get color 8.
    /// </summary>
    private void DrawSlider(Transform slider, float value)
    {
        for (int i = 0; i < 8; i++)
        {
            if (i < (value - value % 12.5f) / 12.5f)
            {
                slider.Find("Part" + (i + 1)).GetComponent<Image>().color = GetColor(i);
            }
            else
            {
                slider.Find("Part" + (i + 1)).GetComponent<Image>().color = GetColor(8);
            }
        }
    }
}

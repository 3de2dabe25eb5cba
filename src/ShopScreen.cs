/*
 * A shop hub that switches the UI to the gold, cash or special shop states or back to the main
 * menu. Each switch calls UIStateManager.ChangeState and then records a history entry. The entry
 * pairs each prefab with a flag and ends with the shop's own prefab flagged false, alongside the
 * current state.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopScreen : MonoBehaviour, IScreen
{
    public GameObject BuyGoldButton;
    public GameObject BuyCashButton;
    public GameObject BuySpecialButton;
    public GameObject BackButton;
    public GameObject BuyGoldPanel;
    public GameObject BuyCashPanel;
    public GameObject BuySpecialPanel;

    [HideInInspector]
    public UIStateManager.UIState PreviousState;


    void Start()
    {
        // Listeners are attached once in Start and never removed. Start runs once per component,
        // so they do not accumulate when the screen is toggled.
        BackButton.GetComponent<Button>().onClick.AddListener(BackButtonClicked);
        BuyGoldButton.GetComponent<Button>().onClick.AddListener(BuyGoldClicked);
        BuyCashButton.GetComponent<Button>().onClick.AddListener(BuyCashClicked);
        BuySpecialButton.GetComponent<Button>().onClick.AddListener(BuySpecialClicked);
    }



    public bool IsNeedToShowPlayerStats { get { return true; } set { } }

    private void BackButtonClicked()
    {
        UIStateManager.Instance.ChangeState(UIStateManager.UIState.MainMenu, false);
        // Records three prefabs and three flags matched by index, with only the shop screen prefab
        // flagged false.
        UIStateManager.Instance.AddToHistory(new[] {
            UIResources.Instance.MainMenuScreenPrefab,  //0 
            UIResources.Instance.PlayerPrefab,          //1
            UIResources.Instance.ShopScreenPrefab  ,    //2
        }, new[] {
            true, //0
            true, //1
            false  //2
        },
            UIStateManager.Instance.CurrentState);
    }
    public void BuyGoldClicked()
    {

        UIStateManager.Instance.ChangeState(UIStateManager.UIState.ShopGold, false);
        // Each Buy handler records the same two-entry shape: its sub-shop prefab flagged true,
        // followed by the shop screen prefab flagged false.
        UIStateManager.Instance.AddToHistory(new[] {
            UIResources.Instance.ShopGold,              //0
            UIResources.Instance.ShopScreenPrefab          //1
        }, new[] {
            true,  //0
            false  //1
        },
            UIStateManager.Instance.CurrentState);
    }
    public void BuyCashClicked()
    {
        UIStateManager.Instance.ChangeState(UIStateManager.UIState.ShopCash, false);
        UIStateManager.Instance.AddToHistory(new[] {
            UIResources.Instance.ShopCash,              //0
            UIResources.Instance.ShopScreenPrefab          //1
        }, new[] {
            true,  //0
            false  //1
        },
            UIStateManager.Instance.CurrentState);
    }

    #region BuySpecialClicked
    public void BuySpecialClicked()
    {

        UIStateManager.Instance.ChangeState(UIStateManager.UIState.ShopSpecial, false);
        UIStateManager.Instance.AddToHistory(new[] {
            UIResources.Instance.ShopSpecial,              //0
            UIResources.Instance.ShopScreenPrefab          //1
        }, new[] {
            true,  //0
            false  //1
        },
            UIStateManager.Instance.CurrentState);
    }
    #endregion

    public void SetPreviousUiState(UIStateManager.UIState prevState)
    {
        this.PreviousState = prevState;
    }
}

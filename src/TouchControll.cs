/*
 * Connects on-screen touch buttons to the player's Zoom and Attack activities. Button callbacks
 * flip isFire and the static _zoomActive and swap button sprites. Each frame, Update requests Zoom
 * start or stop and Attack start from those flags, and OnDisable stops both. Press handlers act
 * only in the Game state, while fire release is also accepted in GameOver so a held fire can still
 * be let go.
 */
using UnityEngine;
using UnityEngine.UI;
public class TouchControll : MonoBehaviour
{

    [SerializeField] private vp_FPPlayerEventHandler FPPlayer;	
    public bool isFire;
    /// <summary>
    /// Static, so every instance shares one zoom state.
    /// </summary>
    public static bool _zoomActive;

    public Sprite _imageZoom;
    public Sprite _imageFire;

    public void Start()
    {
        // Caches the unpressed sprites so that turning zoom off can restore the Zoom button's
        // look.
        _imageFire = gameObject.transform.FindChild("Fire").GetComponent<Image>().sprite;
        _imageZoom = gameObject.transform.FindChild("Zoom").GetComponent<Image>().sprite;
    }

    public bool GetZoomState
    {
        get { return _zoomActive; }
    }

    public void ZoomClick(Sprite Press)
    {
        if (GameStateManager.Instance.CurrentState != GameStateManager.GameState.Game)
        {
            return;
        }

        // The zoom toggle is ignored while the weapon state is named "fishingPole_swing".
        if (FPPlayer.GetComponent<WeaponController>().weaponState.name != "fishingPole_swing")
        {
            _zoomActive = !_zoomActive;
            if (_zoomActive)
            {
                gameObject.transform.FindChild("Zoom").GetComponent<Image>().sprite = Press;
            }
            else
            {
                gameObject.transform.FindChild("Zoom").GetComponent<Image>().sprite = _imageZoom;
            }
        }
        
    }

    void Update()
    {
        if (_zoomActive)
        {
            FPPlayer.Zoom.TryStart();
        }
        else
        {
            FPPlayer.Zoom.TryStop();
        }
        

        // Attack is requested every frame while held, and it is stopped only in FireUnPress or
        // OnDisable.
        if (isFire)
        {
            FPPlayer.Attack.TryStart();
        }


    }

    void OnDisable()
    {
        FPPlayer.Zoom.TryStop();
        FPPlayer.Attack.TryStop();
    }

    public void FirePress(Sprite _sprite)
    {
        if (GameStateManager.Instance.CurrentState != GameStateManager.GameState.Game)
        {
            return;
        }


        // The first child's Image shows the pressed sprite passed in by the button.
        gameObject.transform.GetChild(0).GetComponent<Image>().sprite = _sprite;
        isFire = true;
        FPPlayer.Attack.TryStart();

        PlayerStatsBehaviour.Instance.CheckToRemoveEnergy();
    }
    public void FireUnPress( Sprite _sprite)
    {
        if (GameStateManager.Instance.CurrentState != GameStateManager.GameState.Game &&
            GameStateManager.Instance.CurrentState != GameStateManager.GameState.GameOver)
        {
            return;
        }


        gameObject.transform.GetChild(0).GetComponent<Image>().sprite = _sprite;
        isFire = false;
        FPPlayer.Attack.TryStop();
    }

    public void Aim()
    {

    }


}

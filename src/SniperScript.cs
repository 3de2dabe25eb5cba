/*
 * While the player's zoom is active, narrows the camera field of view to FieldOfViewSetting, and
 * sets it back to 40 otherwise. If a sniper crosshair sprite is assigned, zooming also shows that
 * crosshair, dims the ammo text and hides its second child, and unzooming reverses this.
 */
using UnityEngine;
using UnityEngine.UI;

public class SniperScript : MonoBehaviour
{
	public Texture DefaultCrosshair;

	public Sprite SniperCrosshair;

	private vp_FPPlayerEventHandler _m_Player;

	private vp_FPCamera _m_Camera;

	public float FieldOfViewSetting = 35f;

	private float _defaultFOV = 40f;

	private float _widthCoef;

	private float _heightCoef;

	private Rect crosshairRect;

	private GameObject Cross;

	/// <summary>
	/// True when the unzoomed UI state has been applied, so each swap runs once per transition.
	/// Starting false makes the first unzoomed frame apply it.
	/// </summary>
	private bool activeZ;
	
	private void OnEnable()
	{
		activeZ = false;
		_m_Player = gameObject.GetComponentInParent<vp_FPPlayerEventHandler>();
		_m_Camera = gameObject.GetComponentInParent<vp_FPCamera>();
		Cross = UIGameResources.Instance.Crosshair;
		if (SniperCrosshair)
		{
			Cross.GetComponent<Image>().sprite = SniperCrosshair;
			_defaultFOV = 40f;
		}		
	}

	private void Update()
	{
		if (_m_Player.Zoom.Active)
		{
			_m_Camera.RenderingFieldOfView = FieldOfViewSetting;
			if (SniperCrosshair != null && activeZ)
			{
				Cross.SetActive(true);
				UIGameResources.Instance.NumberBulet.transform.GetChild(0).GetComponent<Text>().color = new Color(1, 1, 1, 0.7f);
				UIGameResources.Instance.NumberBulet.transform.GetChild(1).gameObject.SetActive(false);
				activeZ = false;
			}
		}
		else
		{
			if (SniperCrosshair != null && !activeZ)
			{
				Cross.SetActive(false);
				UIGameResources.Instance.NumberBulet.transform.GetChild(0).GetComponent<Text>().color = new Color(0, 0, 0, 1);
				UIGameResources.Instance.NumberBulet.transform.GetChild(1).gameObject.SetActive(true);
				activeZ = true;
			}
			_m_Camera.RenderingFieldOfView = _defaultFOV;
		}
	}
}

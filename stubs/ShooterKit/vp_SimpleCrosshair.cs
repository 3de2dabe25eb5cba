// Stands in for the shooter kit's crosshair: the sprite shown at the centre of the screen.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows m_ImageCrosshair in Image (when set) while enabled, and hides it when disabled.
/// m_ImageCrosshairCircle holds the round crosshairs the game picks from.
/// </summary>
public class vp_SimpleCrosshair : MonoBehaviour
{
	public Sprite m_ImageCrosshair;
	public Sprite[] m_ImageCrosshairCircle = new Sprite[0];
	public Image Image;

	void LateUpdate()
	{
		if (Image == null)
			return;
		Image.sprite = m_ImageCrosshair;
		Image.enabled = m_ImageCrosshair != null;
	}

	void OnDisable()
	{
		if (Image != null)
			Image.enabled = false;
	}
}

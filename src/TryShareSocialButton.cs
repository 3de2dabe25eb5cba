/*
 * Holds the SocialType chosen for a share button; Share has an empty body.
 */
using GameSDK;
using UnityEngine;

public class TryShareSocialButton : MonoBehaviour {

	public SocialType socialType;

	public void Share()
	{
	}
}

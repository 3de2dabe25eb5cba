// Stands in for the shooter kit's first-person camera: look angles and field of view.
using UnityEngine;

/// <summary>
/// Turns the player (the camera's parent) to Yaw and the camera to Pitch each frame, and gives its
/// Camera the RenderingFieldOfView. The angles start from the transforms' rotation when enabled.
/// </summary>
public class vp_FPCamera : MonoBehaviour
{
	public float RenderingFieldOfView = 60.0f;
	public Vector2 RotationPitchLimit = new Vector2(90.0f, -90.0f);
	float m_Pitch;
	float m_Yaw;
	float m_AppliedYaw;

	/// <summary>Degrees up (negative) or down (positive), kept within RotationPitchLimit.</summary>
	public float Pitch
	{
		get { return m_Pitch; }
		set { m_Pitch = Mathf.Clamp(value, RotationPitchLimit.y, RotationPitchLimit.x); }
	}

	public float Yaw
	{
		get { return m_Yaw; }
		set { m_Yaw = value; }
	}

	/// <summary>x: pitch, y: yaw.</summary>
	public Vector2 Angle
	{
		get { return new Vector2(Pitch, Yaw); }
		set
		{
			Pitch = value.x;
			Yaw = value.y;
		}
	}

	void OnEnable()
	{
		Transform body = transform.parent != null ? transform.parent : transform;
		Yaw = body.eulerAngles.y;
		m_AppliedYaw = Yaw;
		float pitch = transform.eulerAngles.x;
		Pitch = pitch > 180 ? pitch - 360 : pitch;
	}

	void LateUpdate()
	{
		if (transform.parent != null)
		{
			// A turn given to the player from outside (LookAt) is taken over.
			if (Mathf.Abs(Mathf.DeltaAngle(transform.parent.eulerAngles.y, m_AppliedYaw)) > 0.01f)
				Yaw = transform.parent.eulerAngles.y;
			m_AppliedYaw = Yaw;
			transform.parent.rotation = Quaternion.Euler(0, Yaw, 0);
			transform.localRotation = Quaternion.Euler(Pitch, 0, 0);
		}
		else
			transform.rotation = Quaternion.Euler(Pitch, Yaw, 0);
		Camera cam = GetComponent<Camera>();
		if (cam != null)
			cam.fieldOfView = RenderingFieldOfView;
	}
}

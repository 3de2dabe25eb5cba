/*
 * Spins its object every frame, or, in swap mode, slides an incoming weapon and the previous gun
 * sideways until the incoming one reaches the centre. RotNextWeapon starts the new weapon at x =
 * 6.2 and moves both guns left, leaving the old gun at -6.2, and RotPrevWeapon mirrors this.
 * AngleRot serves as degrees per second for the spin and as units per second for the slide.
 */
using UnityEngine;

public class RotationWeapon : MonoBehaviour
{
    public float AngleRot = 90f;
    public bool rotationNextWeapon;
    public bool rotatiomRaight;
    private bool rotNext;
    private bool rotClick;
    private bool rotPrev;
    private GameObject oldGun;
    private GameObject Weapon;
    private float _coef;
    public bool weaponLock;
    void OnEnable()
    {
        // _coef is still 0 only on the first enable, so the shift is made once.
        if (gameObject.name == "WeaponConfig" && _coef == 0)
        {
            // This is the aspect ratio: 4:3 gives 1.33 and shifts the config 0.22 to the right,
            // while 16:9 gives 1.78 and leaves it in place.
            _coef = (float) Screen.width / (float) Screen.height;
            if (_coef < 1.6)
            {
                gameObject.transform.localPosition += new Vector3(0.22f, 0f, 0f);
            }
        }      
        // Recentres a weapon that was left mid-slide when the object was disabled.
        if (Weapon != null)
        {
			Weapon.transform.localPosition = new Vector3(0f,0f,Weapon.transform.localPosition.z);
        }
    }


    void Update()
    {
        if (!rotationNextWeapon)
        {
            if (rotatiomRaight)
                gameObject.transform.Rotate(Vector3.down, AngleRot * Time.deltaTime);
            else
                gameObject.transform.Rotate(Vector3.back, AngleRot * Time.deltaTime);
        }
        else
        {
            if (rotClick)
            {
                if (rotNext && Weapon != null)
                {

                        Weapon.transform.localPosition -= new Vector3(Time.deltaTime * AngleRot, 0f, 0f);
                        oldGun.transform.localPosition -= new Vector3(Time.deltaTime * AngleRot, 0f, 0f);
                        // A frame can step past zero, so the position is snapped; with AngleRot 90
                        // and 0.02 s frames the weapon goes 6.2, 4.4, 2.6, 0.8, -1.0 and snaps on
                        // the fourth frame.
                        if (Weapon.transform.localPosition.x <= 0f)
                        {
							Weapon.transform.localPosition = new Vector3(0f,0f,Weapon.transform.localPosition.z);
							oldGun.transform.localPosition = new Vector3(-6.2f,0f,8.45f);
                            rotNext = false;
                            rotClick = false;
                        	// weaponLock is released only once the slide has finished.
                        	weaponLock = false;
                        }
                }
                if (rotPrev && Weapon != null)
                {

                        Weapon.transform.localPosition += new Vector3(Time.deltaTime * AngleRot, 0f, 0f);
                        oldGun.transform.localPosition += new Vector3(Time.deltaTime * AngleRot, 0f, 0f);
                        if (Weapon.transform.localPosition.x >= 0f)
                        {
							Weapon.transform.localPosition = new Vector3(0f,0f,Weapon.transform.localPosition.z);
							oldGun.transform.localPosition = new Vector3(6.2f,0f,8.45f);
                            rotPrev = false;
                            rotClick = false;
                        	weaponLock = false;
                        }

                }
            }

        }
    }

    public void RotNextWeapon(GameObject weapon, GameObject oldGun)
    {
        Weapon = weapon;
		Weapon.transform.localPosition = new Vector3 (6.2f, 0f, 8.45f);
        this.oldGun = oldGun;
        rotNext = true;
        rotClick = true;
        rotPrev = false;
    }

    public void RotPrevWeapon(GameObject weapon, GameObject oldGun)
    {
        Weapon = weapon;
		Weapon.transform.localPosition = new Vector3 (-6.2f, 0f, 8.45f);
        this.oldGun = oldGun;
        rotPrev = true;
        rotClick = true;
        rotNext = false;
    }
}

/*
 * Shows one random tip from the list and loads the loading image with the matching number, and
 * resets the time scale to normal speed.
 */
using UnityEngine;
using UnityEngine.UI;

public class RandLoadScreen : MonoBehaviour {
	[SerializeField]
	private Image SplashScreen;
	[SerializeField]
	private Text TextToSplash;
	private string[] texts= {
	"\n<color=#FFEC23FF>#1</color> \nHOLY WATER LAUNCHER LAUNCHES HOLY WATER CANS\nTHAT PURIFICATE EVERY ZOMBIE THAT STEPS ON IT",
	"\n<color=#FFEC23FF>#2</color> \nRAILGUN VAPORISES ZOMBIE PARTS IN A BLINK\nOF AN EYE. PULVERISE THEM!",
	"\n<color=#FFEC23FF>#3</color> \nPOKER CHIP GUN USES FAST CHIPS TO\nEXTERMINATE ZOMBIES AROUND DAN",
	"\n\n<color=#FFEC23FF>#4</color> \nFISHING POLE FINDS AND CHOPS OFF ZOMBIE HEADS",
	"\n<color=#FFEC23FF>#5</color> \nGREEN ZOMBIES ARE THE EASIEST TO KILL.\nRED ONES ARE THE TOUGHEST ONES",
	"\n<color=#FFEC23FF>#6</color> \nZOMBIES SPAWN RANDOMLY AROUND DAN.\nTHOSE BLOODTHIRSTY CHICKS ARE DANGEROUS!",
	"\n<color=#FFEC23FF>#7</color> \nDAN'S GOAT IMPALES ZOMBIES ON ITS HORNS,\nAND SMUSHBALL HEALS DAN'S WOUNDS",
	"\n<color=#FFEC23FF>#8</color> \nWHEN ACTIVATED, BEACONS GIVE YOU\nPOWERFUL BONUS CRATES",
	"\n<color=#FFEC23FF>#9</color> \nWHEN PLAYERS USE CERTAIN WEAPON, THEIR CASH\nREWARD IS MULTIPLIED BY MULTIPLIER FACTOR",
	"\n<color=#FFEC23FF>#10</color> \nPLAYER RECEIVES 1 CLIP OF AMMO FOR PRIMARY\nWEAPON EVERY 20 SECONDS SPENT IN THE GAME",
	"\n<color=#FFEC23FF>#11</color> \nWHEN SHOT, BARRELS EXPLODE,\nKILLING EVERYONE AROUND THEM",
	"\n<color=#FFEC23FF>#12</color> \nSPECIAL WEAPONS KILL ZOMBIES MUCH FASTER,\nBUT THEY HAVE EXPENSIVE & LIMITED AMMO.",
	"\n<color=#FFEC23FF>#13</color> \nUPGRADE YOUR WEAPON STATS AND BECOME MORE EFFECTIVE."
};


	// Use this for initialization
	void Start () {
		Time.timeScale = 1f;
		// The integer overload excludes the upper bound, so the index is 0 to 12.
		int randIndex = Random.Range(0, texts.Length);
		TextToSplash.text = texts[randIndex];
		// The index is shifted to match the tip numbering. Index 4 shows tip #5 and loads the
		// sprite "Loaders/5" from Resources.
		randIndex++;
		string randImage = "Loaders/"+randIndex;
		SplashScreen.sprite = Resources.Load<Sprite>(randImage);
	}
}

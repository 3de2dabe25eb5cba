/*
 * Holds the Text fields for one wave entry. AddNewZombie appends each new zombie entry's name and
 * chance Text to the two lists, in matching order.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class WaveResources : MonoBehaviour {

    public Text numScene;
    public Text numWave;
    public Text TimerWave;
    public Text numZombie;

    public List<Text> NameZombies = new List<Text>();
    public List<Text> ChanceZombies = new List<Text>();
}

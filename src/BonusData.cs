/*
 * Holds a bonus's kind, a count and a GameObject reference for other code to read.
 */
using UnityEngine;

public class BonusData : MonoBehaviour {

  public BonusType bonusName;
  public int bonusCount;
  public GameObject WpObject;

  public enum BonusType
  {
    Gold,
    Cash,
    Weapon
  }
}

/*
 * Keeps a health value for this object and mirrors it on a child bar's scale and colour and on a
 * HealthBar component's width. The object is destroyed once health reaches zero.
 */
using UnityEngine;

public class DamageReceiver : MonoBehaviour 
{
  public GameObject HealthBar;
  private HealthBar _guiHealthBar;
  public float Health = 1;
  private float _damage;

  // Use this for initialization
  void Start () 
  {
    if (HealthBar == null) 
    {
      HealthBar = gameObject.transform.FindChild("HelthBar").gameObject;
    }
    // material is this bar's own copy, so the colour changes on this bar alone.
    HealthBar.GetComponent<MeshRenderer>().material.color = Color.green;
    _guiHealthBar = gameObject.GetComponent<HealthBar>();
    _guiHealthBar.healthWidth = 100;
  }
	
  public void ReceiveDamage(float damage) 
  {	
    _damage = damage;
    Health -= damage;
    // The width drops by the damage truncated to int, so 2.9 damage removes 2.
    _guiHealthBar.healthWidth -= (int)damage;
    // The bar's x scale is Health/1000, so the default Health of 1 gives 0.001.
    HealthBar.transform.localScale = new Vector3(Health/1000, 1, 0.02f);
    // Health 50 fails both the below-30 and above-70 tests and gets yellow.
    if(Health<30)
    {
      HealthBar.GetComponent<MeshRenderer>().material.color = Color.red;
    }
    else if(Health>70)
    {
      HealthBar.GetComponent<MeshRenderer>().material.color = Color.green;
    }
    else
    {
      HealthBar.GetComponent<MeshRenderer>().material.color = Color.yellow;
    }
    if(Health<=0)
    {
      Destroy(gameObject);
    }
  }
}

/*
 * Places an on-screen marker and a health bar over the first HumanBehaviour found, and shows a
 * left or right edge arrow when that target is off screen. On its first successful run, LateUpdate
 * caches the target's "Info Pivot" child, the object named "Player" and the UI canvas. After that,
 * each frame projects the pivot into viewport space and maps it to canvas-local coordinates. When
 * the target is behind the camera, the signed angle from the player's facing picks the arrow.
 */
using UnityEngine;

public class Arrow : MonoBehaviour {

  public Transform arrow;
  public GameObject arrowLeft;
  public GameObject arrowRight;
  public Transform HelthBarTrans;

  Transform player; // Player position
  Transform human; // Human position, should be the primary target for the arrow.
  RectTransform canvas;
  
  // Use this for initialization
  void Start () {

  }
  
  // Update is called once per frame
  void LateUpdate () {
    // The lookup repeats every frame until a HumanBehaviour exists; until then nothing is shown or
    // moved.
    if (human == null) 
    {
      HumanBehaviour humanTemp = FindObjectOfType<HumanBehaviour>();
      canvas = FindObjectOfType<UIResources>().canvas;
      if(humanTemp == null)
      {
        return;
      }
      human = humanTemp.transform.FindChild("Info Pivot");
      player = GameObject.Find("Player").transform;
    }

    HelthBarTrans.gameObject.SetActive(true);
    arrow.gameObject.SetActive(true);

    Vector3 viewPos = Camera.main.WorldToViewportPoint(human.position);

    Vector3 playerToTarget = human.position - player.position;
    Vector3 unit = playerToTarget / playerToTarget.magnitude;
    Vector3 forward = player.forward;
    float angle = Vector3.Angle(unit, forward);
    // The sign of the dot product with player.right turns the unsigned angle into a signed one, so
    // a negative angle means the target lies to the player's left.
    float crossY = Mathf.Sign(Vector3.Dot(unit, player.right));

    angle *= crossY;
    
    // Negative z means the target is behind the camera, where viewport x cannot tell the side, so
    // the angle decides instead.
    if(viewPos.z < 0)
    {
      arrow.gameObject.SetActive(false);
      HelthBarTrans.gameObject.SetActive(false);

      if(angle < 0)
      {
        arrowLeft.SetActive(true);
        arrowRight.SetActive(false);
      }
      else
      {        
        arrowLeft.SetActive(false);
        arrowRight.SetActive(true);
      }
    }
    else
    {
      arrow.gameObject.SetActive(true);
      HelthBarTrans.gameObject.SetActive(true);

      if (viewPos.x < 0)  
      {
        arrowLeft.SetActive(true);
      }
      else
      {
        arrowLeft.SetActive(false);
      }
      
      if (viewPos.x > 1)
      {
        arrowRight.SetActive(true);
      }
      else
      {
        arrowRight.SetActive(false);
      }
    }

    
    // Viewport 0..1 is mapped to canvas coordinates centred on zero. For example, x 0.75 on an
    // 800-wide canvas gives 600 - 400 = 200.
    viewPos = new Vector2((viewPos.x * canvas.rect.width) - (canvas.rect.width/2), (viewPos.y * canvas.rect.height) - (canvas.rect.height/2));            
    arrow.localPosition = viewPos + new Vector3(0, 35, 0);
    HelthBarTrans.localPosition = viewPos;
  }
}

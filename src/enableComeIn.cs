/*
 * Makes a vehicle enterable. While the player stays in its trigger, the player's vehicleController
 * is pointed at this object and enabled, and the come_in prompt is shown; leaving the trigger
 * undoes all three. Collisions play a hit sound, with canPlaySound working as a mute flag that is
 * cleared two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class enableComeIn : MonoBehaviour {

  public GameObject come_in;
  vehicleController vc;
  public builderHUD bHUD;
  bool canPlaySound;

	// Use this for initialization
	void Start () {
    transform.GetComponent<Rigidbody>().centerOfMass = new Vector3(0, -1, 0);
    transform.GetComponent<Rigidbody>().isKinematic = true;
  }

	void OnTriggerStay (Collider coll) {
    if(coll.tag == "Player"){
      GameObject mainChar = GameObject.FindGameObjectWithTag("Player");
      vc = mainChar.GetComponent<vehicleController>();
      vc.vehicleToDrive = gameObject;
      vc.enabled = true;
      come_in.SetActive(true);
    }
  }

  void OnTriggerExit (Collider coll) {
    if(coll.tag == "Player"){
      vc.vehicleToDrive = null;
      vc.enabled = false;
      come_in.SetActive(false);
    }
  }

  void OnCollisionEnter(Collision coll){
    // canPlaySound being true means muted. Each hit schedules its own unmute, so a hit at 0 s
    // plays, a hit at 1.5 s is silent, and the first timer still unmutes at 2 s.
    if(!canPlaySound){
      if(coll.collider.tag == "wood_coll"){
        StartCoroutine(bHUD.audioManager("bicycleWoodHit",0));
      }else if(coll.collider.tag != "Player"){
          StartCoroutine(bHUD.audioManager("bicycleHit",0));
      }
    }
    Invoke("flipCanPlaySound",2);
    canPlaySound = true;
  }

  void flipCanPlaySound(){
    canPlaySound = false;
  }
}

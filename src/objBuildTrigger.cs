/*
 * When a collider tagged Player enters this trigger, marks this object as the builder HUD's build
 * target. gameCtrl is looked up only on the first such entry.
 */
using UnityEngine;

public class objBuildTrigger : MonoBehaviour {
    GameObject gameCtrl;
    builderHUD bHUD;
    void OnTriggerEnter(Collider coll)
    {
        if(coll.tag == "Player")
        {
            if (gameCtrl == null)
            {
                gameCtrl = GameObject.Find("gameCtrl"); 
                bHUD = gameCtrl.GetComponent<builderHUD>();
            }
            bHUD.buildTarget = this.gameObject.transform;
        }
    }
}

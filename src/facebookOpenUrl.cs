/*
 * Opens an external page, stores fbLikeUs as 1, then destroys its own object half a second later.
 */
using UnityEngine;

public class facebookOpenUrl : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	public void openFb () {
    Application.OpenURL("http://fanpage.example/like-us");
    PlayerPrefs.SetInt("fbLikeUs", 1);
    Invoke("destroyObj",.5f);
	}

  void destroyObj(){
    Destroy(transform.gameObject);
  }
}

/*
 * Runs the command menu for a companion vehicle and the jetpack. Calling the vehicle spends one
 * stored arrival, swaps its mesh for a flying one and steers its NavMeshAgent toward the player,
 * polling each second until it stops. The jetpack command toggles the jetpack object, its fuel
 * gauge and the shared jetpackFuel flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ibotonCtrl : MonoBehaviour {

  public Transform komendy;
  public Transform iBoton;
  public Transform gracz;
  NavMeshAgent nma;
  public GameObject jetPackGO;
  public AudioSource aSource;
  public Image im;
  Transform ibotonLeci;
  Transform mesh;
  public GameObject childOfJetpack;
  public Text iloscPrzyjazduCount;
  public Image paliwoJetpacka;
  public Button[] btnKomendy;

	public void aktywujBoton () {
    if(!komendy.gameObject.activeInHierarchy){
      komendy.gameObject.SetActive(true);
      sprawdzKomendy();
    }else {
      deaktywujMenuBoton();
    }
	}

  public void przyjedzDoGracza(){
    int liczbaItemowPrzyjazdu = PlayerPrefs.GetInt("iloscPrzyjazdu");
    // With no stored arrivals nothing moves, but the menu is still closed below.
    if(liczbaItemowPrzyjazdu != 0){
      if(nma == null){
        nma = iBoton.GetComponent<NavMeshAgent>();
      }
      if(mesh == null){
        mesh = iBoton.FindChild("meshes");
        ibotonLeci = iBoton.FindChild("bike_leci");
      }
      mesh.gameObject.SetActive(false);
      ibotonLeci.gameObject.SetActive(true);
      nma.destination = gracz.transform.position;
      // The first check waits two seconds so the agent can gain speed, because a zero velocity
      // ends the trip.
      InvokeRepeating("sprawdzCzyDojechal",2,1);
      int totalItem = liczbaItemowPrzyjazdu-1;
      PlayerPrefs.SetInt("iloscPrzyjazdu",totalItem);
      PlayerPrefs.Save();
      iloscPrzyjazduCount.text = "x"+totalItem.ToString();
    }
    deaktywujMenuBoton();
  }

  public void jetpack(){
    int liczbaJetpackow = PlayerPrefs.GetInt("iloscJetpack");

    // Only an inactive jetpack with a stored count turns on; any other call turns everything off.
    // jetpackCtrl relies on this to shut the jetpack down when fuel runs out.
    if(!jetPackGO.activeInHierarchy && liczbaJetpackow != 0){
      jetPackGO.SetActive(true);
      im.enabled = true;
      if(paliwoJetpacka.fillAmount == 0){
        paliwoJetpacka.fillAmount = 1;
      }
      childOfJetpack.SetActive(true);
      globalData.dataGlobal.jetpackFuel = true;
    }else{
      jetPackGO.SetActive(false);
      im.enabled = false;
      childOfJetpack.SetActive(false);
      globalData.dataGlobal.jetpackFuel = false;
    }
    deaktywujMenuBoton();
  }

  void deaktywujMenuBoton(){
    komendy.gameObject.SetActive(false);
  }

  void sprawdzCzyDojechal(){
    if(nma.velocity.sqrMagnitude == 0){
      ibotonLeci.gameObject.SetActive(false);
      mesh.gameObject.SetActive(true);
      // CancelInvoke without a name stops every pending Invoke on this component, not only this
      // poll.
      CancelInvoke();
    }else{
      // Re-targeting every second lets the vehicle follow a player who keeps moving.
      nma.destination = gracz.transform.position;
    }
    
  }

  public void sprawdzKomendy(){
    if(globalData.dataGlobal.naMaszynie){
      btnKomendy[0].interactable = false;
      btnKomendy[1].interactable = false;
    }else{
      // Button 0 stands in for both buttons: they are switched back on only when it is disabled.
      if(!btnKomendy[0].interactable){
        btnKomendy[0].interactable = true;
        btnKomendy[1].interactable = true;
      }
    }
  }
}

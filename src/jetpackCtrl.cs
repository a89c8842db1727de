/*
 * Flies the player with a CharacterController while the pointer is held. The player rises at 10
 * units per second below height 100 and otherwise falls, faster when the jetpack is not equipped.
 * Fuel drains while the jetpack is equipped, and an empty tank spends one stored jetpack and turns
 * it off through ibotonCtrl.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class jetpackCtrl : MonoBehaviour, IPointerDownHandler,IPointerUpHandler {

  public CharacterController chC;
  public Transform postac;
  bool goUp;
  public ParticleSystem lt;
  public ParticleSystem rt;
  public AudioSource audio;
  public Image fill;
  public ibotonCtrl boton;
  public Text iloscJet;
  public Camera cam;

  void Update(){
    if(goUp){
      if(postac.transform.position.y < 100){
        chC.Move(postac.transform.up * 10 * Time.deltaTime);
        if(cam.fieldOfView != 90){
          cam.fieldOfView = 90;
        }
      }
    }else{
      if(globalData.dataGlobal.jetpackFuel){
        chC.Move(Vector3.down * 20 * Time.deltaTime);
      }else if(chC.enabled){
        chC.Move(Vector3.down * 50 * Time.deltaTime);
      }
      if(cam.fieldOfView != 60){
        cam.fieldOfView = 60;
      }
    }

    //zabieranie ilości fuel
    if(globalData.dataGlobal.jetpackFuel){
      if(globalData.dataGlobal.jetpack){
        // A full tank lasts 20 s of thrust at 0.05 per second, or 200 s idle at 0.005 per second.
        fill.fillAmount -= 0.05f * Time.deltaTime;
      }else{
        fill.fillAmount -= 0.005f * Time.deltaTime;
      }


      // fillAmount is clamped at 0, so the tank reaches exactly zero. boton.jetpack then clears
      // jetpackFuel, so this block runs once per tank.
      if(fill.fillAmount == 0){
        //odejmowanie ilości jetpacka z Gracza i w magazynie
        int iloscJetpack = PlayerPrefs.GetInt("iloscJetpack")-1;
        PlayerPrefs.SetInt("iloscJetpack",iloscJetpack);
        iloscJet.text = "x"+iloscJetpack.ToString();
        PlayerPrefs.Save();
        
        //wyłączanie jetpacka
        goUp = false;
        koniecLotu();
        boton.jetpack();
      }
    }
  }
  public void OnPointerDown(PointerEventData eventData){
    if(fill.fillAmount > 0){
      globalData.dataGlobal.jetpack = true;
      lt.Play();
      rt.Play();
      audio.volume = 0.7f;
      goUp = true;
    }
  }
  public void OnPointerUp(PointerEventData eventData){
    // A volume of 0.2 marks a flight that has already ended, so releasing the pointer after the
    // fuel ran out does nothing more.
    if(audio.volume != 0.2f){
      koniecLotu();
    }
  }

  void koniecLotu(){
    goUp = false;
    globalData.dataGlobal.jetpack = false;
    lt.Stop();
    rt.Stop();
    audio.volume = 0.2f;
  }
}

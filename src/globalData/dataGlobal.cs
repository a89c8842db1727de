/*
 * Holds static state read and written by other scripts, such as counts and references to the
 * player, UI and audio. It also provides helpers for the player's persisted health and for game
 * over. hpGracza subtracts damage from the stored value and either updates the bar or, at zero,
 * runs koniecGryFunc. koniecGryFunc relies on graczGlowny and naMaszynie being set and on scene
 * objects found by tag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace globalData {
public class dataGlobal : MonoBehaviour {
    public static int liczbaAut;
    public static AudioClip graczDostal;
    public static AudioSource graczAudio;
    public static List<GameObject> auta = new List<GameObject>();
    public static List<GameObject> anteny = new List<GameObject>();
    public static GameObject graczGlowny;
    public static int liczbaCywili;
    public static GameObject[] p_ulica;
    public static GameObject[] p_cywile;
    public static Vector3 cel;
    public static GameObject bronDoWlaczenia;
    public static int wynik;
    public static float poziomZadowolenia;
    public static bool naMaszynie;
    public static int liczbaItemow;
    public static bool jetpack = false;
    public static bool jetpackFuel = false;
    public static string rodzajItemu = "jetpack";
    public static Image hpImg;
    public static Text hpText;
    public static bool koniecGry;
    public static Animator camAnim;
    public static bool mozeStrzelac;
    public static int liczbaMechow;
    public static tworcaMechow tmechow;
    public static admobReklamy admobAds;

    //zmiana nazwy
    public static void ustawRodzajItemu(){
      // Reduces rodzajItemu to a base name by substring. rakieta is tested first, so a name
      // containing both rakieta and jetpack becomes rakieta, and a name that matches none stays as
      // it is.
      if(rodzajItemu.Contains("rakieta")){
        rodzajItemu = "rakieta";
      }else if(rodzajItemu.Contains("jetpack")){
        rodzajItemu = "jetpack";
      }else if(rodzajItemu.Contains("rower")){
        rodzajItemu = "rower";
      }
    }

    public static void hpGracza(int wartoscDoOdjecia){
      //jezeli nie ustawiony hpImg na głównym canvasie to go pobierz
      if(hpImg == null){
        hpImg = GameObject.FindGameObjectWithTag("hpImg").GetComponent<Image>();
        hpText = GameObject.FindGameObjectWithTag("hpText").GetComponent<Text>();
      }
      int hp = PlayerPrefs.GetInt("hpGracza") - wartoscDoOdjecia;
      PlayerPrefs.SetInt("hpGracza",hp);
      if(hp <= 0){
        koniecGry = true;
        hpText.text = "HP 0/100";
        // Stored health is reset to 100 so the next game starts full, while the label still shows
        // 0.
        PlayerPrefs.SetInt("hpGracza",100);
        koniecGryFunc();
      } else {
        // Float division maps health to the fill amount; for example, 75 gives 0.75.
        hpImg.fillAmount = hp/100.0f;
        hpText.text = "HP"+hp.ToString()+"/100";
      }
      // The hit sound plays on every call, including the fatal one, so graczAudio and graczDostal
      // must already be assigned.
      graczAudio.PlayOneShot(graczDostal,1);
    }

    public static void koniecGryFunc(){
      GameObject goKoniecGry = GameObject.FindGameObjectWithTag("gameOver");
      goKoniecGry.GetComponent<Animator>().Play("anim_gameOver");
      GameObject wstepneUI = GameObject.FindGameObjectWithTag("wstepnyUI");
      mainCharacterCtrl mCctrl = graczGlowny.GetComponent<mainCharacterCtrl>();
      if(naMaszynie){
        // When the player is on a machine, the Rigidbody on the root of its hierarchy is removed
        // so physics stops moving it.
        Object.DestroyObject(graczGlowny.transform.root.GetComponent<Rigidbody>());
      }
      wstepneUI.SetActive(false);
      mCctrl.resetujScene();
      Animator charControl = graczGlowny.GetComponent<Animator>();
      camAnim = Camera.main.GetComponent<Animator>();
      camAnim.Play("anim_camEnd");
      charControl.Play("bazooka_koniecgry");
    }

    public static void dodajMecha(){
      tmechow.dodajMechaDoPlanszy();
      admobAds.wlaczAdmobBanner();
    }
}
}

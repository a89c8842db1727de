/*
 * Fires a rocket when the saved iloscRakiet count is above zero and the shared mozeStrzelac flag
 * is clear. A shot spawns the rakieta prefab at the first shot point, starts the shoot animation,
 * decrements and saves the count, updates the label, sets the flag and calls
 * mchctrl.juzMozeStrzelac. With exactly zero rockets, it plays the out-of-ammo animation,
 * particles and sound instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class strzelaj : MonoBehaviour {

    public Transform[] punktyStrzalu;
    public Animator mainCharAnim;
    public Text iloscRakiet;
    public Animator animOdejmnij;
    public Animator animOutOfAmmo;
    public ParticleSystem pe;
    public AudioSource aSource;
    public mainCharacterCtrl mchctrl;

    public void strzelanie()
    {
        int ile = PlayerPrefs.GetInt("iloscRakiet");
        if (ile > 0 && !globalData.dataGlobal.mozeStrzelac)
        {
            Instantiate(Resources.Load("amunicje/rakieta"), punktyStrzalu[0].position, Quaternion.identity);

            mainCharAnim.SetBool("strzela", true);

            // koniecAnim polls every 0.05 s and clears the shoot bool once animator layer 0 is not
            // in a transition.
            InvokeRepeating("koniecAnim", 0.1f, 0.05f);

            animOdejmnij.Play("anim_odejmnijRakiete");
            int a = ile - 1;
            PlayerPrefs.SetInt("iloscRakiet", a);

            iloscRakiet.text = "x" + a.ToString();

            globalData.dataGlobal.mozeStrzelac = true;
            mchctrl.juzMozeStrzelac();
        }
        else if (ile == 0)
        {
            animOutOfAmmo.Play("anim_noAmmo");
            pe.Play();
            aSource.Play();
        }
    }

    void koniecAnim()
    {
        if (!mainCharAnim.IsInTransition(0))
        {
            mainCharAnim.SetBool("strzela", false);
            // CancelInvoke with no argument stops every pending Invoke on this component, which
            // ends the polling.
            CancelInvoke();
        }
        
    }

}

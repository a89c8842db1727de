/*
 * Starts a play session from the menu. With amazon off, playGameOn starts play at once. With it
 * on, Start initializes Amazon billing, subscribes to purchase results and caches the owned SKUs;
 * playGameOn then starts play if the full-version SKU is owned and otherwise opens a purchase for
 * it. A successful purchase records the SKU and starts play, and a failed one quits the
 * application.
 */
using System.Collections.Generic;
using UnityEngine;

public class playGame : MonoBehaviour {

    public Animator title;
    public mainCharacterCtrl mCh;
    public GameObject gameCtrl;
    public GameObject mainCam;
    public GameObject camA;
    public GameObject iBoton;
    public GameObject Joystick;
    public GameObject strzelaj;
    public GameObject celownik;
    List<string> entitlements;
    public GameObject poziomZadowolenia;
    public bool amazon;

    void Start () {

        if (amazon)
        {
            AMN_Singleton<SA_AmazonBillingManager>.instance.Initialize();
            AMN_Singleton<SA_AmazonBillingManager>.instance.OnPurchaseProductReceived += OnPurchaseProductReceived;

            entitlements = AMN_PlayerData.GetAvailableSKUs();
        }
    }

    public void playGameOn()
    {
        if (!amazon)
        {
            playGameTrue();
            return;
        }

        // entitlements is filled only in Start, and only when amazon is set, so this branch relies
        // on Start having already run.
        if (entitlements.Contains("solratec.destroyit.fullversionunlocker"))
            playGameTrue();
        else
            AMN_Singleton<SA_AmazonBillingManager>.instance.Purchase("solratec.destroyit.fullversionunlocker");

    }

    

    /// <summary>
    /// Switches from the menu to gameplay: plays both menu animations, activates the gameplay HUD
    /// objects and the main camera, enables the character controller and destroys the menu camera
    /// camA.
    /// </summary>
    public void playGameTrue()
    {
        transform.GetComponent<Animator>().Play("play_anim");
        title.Play("menu_anim");
        gameCtrl.SetActive(true);
        iBoton.SetActive(true);
        strzelaj.SetActive(true);
        celownik.SetActive(true);
        mainCam.SetActive(true);
        Joystick.SetActive(true);
        mCh.enabled = true;
        poziomZadowolenia.SetActive(true);
        Destroy(camA);
    }

    void OnPurchaseProductReceived(AMN_PurchaseResponse result)
    {
        if (result.isSuccess)
        {
            AddEntitlement("solratec.destroyit.fullversionunlocker");
            playGameTrue();
        }
        else
            Application.Quit();
    }

    void AddEntitlement(string SKU)
    {
        // Adds the SKU only if it is new, so repeated success callbacks neither duplicate the list
        // entry nor store the SKU twice.
        if (!entitlements.Contains(SKU))
        {
            entitlements.Add(SKU);
            AMN_PlayerData.AddNewSKU(SKU);
        }
    }
}

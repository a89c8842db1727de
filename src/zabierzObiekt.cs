/*
 * A collectable pickup whose first child faces the main camera and whose second child spins 5
 * degrees per frame. When the player enters its trigger, it removes the collider, passes its
 * object name to globalData as the item type and hands ileDodacJednostek to the player's
 * infoItemow. It then hides both children and plays a sound. One second later it destroys itself
 * and decrements the shared liczbaItemow count.
 */
using UnityEngine;

public class zabierzObiekt : MonoBehaviour {

    Transform otoczka;
    Transform obiekt;
    public AudioSource aSource;
    mainCharacterCtrl mCh;
    public BoxCollider bc;
    public int ileDodacJednostek;

    void Start()
    {
        otoczka = transform.GetChild(0);
        obiekt = transform.GetChild(1);
    }

    void Update()
    {
        otoczka.LookAt(Camera.main.transform.position);
        obiekt.RotateAround(obiekt.transform.position, Vector3.up, 5f);
    }

    void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Player")
        {
            DestroyObject(bc);
            mCh = coll.GetComponent<mainCharacterCtrl>();
            globalData.dataGlobal.rodzajItemu = transform.name;
            globalData.dataGlobal.ustawRodzajItemu();
            mCh.infoItemow(ileDodacJednostek, false);
            otoczka.gameObject.SetActive(false);
            obiekt.gameObject.SetActive(false);
            aSource.Play();
            Invoke("zniszcz", 1f);
        }
       
    }

    void zniszcz()
    {
        Destroy(transform.gameObject);
        globalData.dataGlobal.liczbaItemow--;
    }

}

/*
 * Registers itself in globalData as the mech spawner, then fills random child spawn points with
 * the mech prefab until the shared liczbaMechow count reaches 4. A spawn point that already has a
 * child is passed over, and another random point is drawn.
 */
using UnityEngine;

public class tworcaMechow : MonoBehaviour {

    public GameObject mech;

    public void rozpocznijTworzenieMechow()
    {
        globalData.dataGlobal.tmechow = transform.GetComponent<tworcaMechow>();
        dodajMechaDoPlanszy();
    }

    public void dodajMechaDoPlanszy()
    {
        while(globalData.dataGlobal.liczbaMechow < 4)
        {
            Transform t = transform.GetChild(Random.Range(0, transform.childCount)).transform;
            if (t.childCount > 0)
                continue;

            GameObject item = Instantiate(mech, t.position, mech.transform.localRotation) as GameObject;
            item.transform.SetParent(t);

            globalData.dataGlobal.liczbaMechow++;
            
        }
    }

}

/*
 * Every 5 s, starting 1 s after Start, spawns one item at a random empty child spawn point while
 * fewer than 15 items exist. If the chosen point is occupied, it retries recursively with another
 * random point.
 */
using UnityEngine;

public class tworzenieItemow : MonoBehaviour {

    public GameObject[] items;
    Transform t;

	void Start () {
        InvokeRepeating("tworzItem", 1f, 5f);
	}

    void tworzItem()
    {
        if (globalData.dataGlobal.liczbaItemow < 15f)
        {
            int som = Random.Range(0, transform.childCount);
            t = transform.GetChild(som);
            if (t.childCount > 0)
            {
                tworzItem();
                return;
            }

            // The integer roll is 0 to 14. Rolls 0 to 9 pick items[0], 10 to 11 pick items[1], and
            // 12 to 14 pick items[2], which gives odds of 10/15, 2/15 and 3/15.
            int rodzajItema = Random.Range(0, 15);
            
            if (rodzajItema < 10)
                som = 0;
            else if(rodzajItema < 12)
                som = 1;
            else if (rodzajItema < 15)
                som = 2;

            GameObject item = Instantiate(items[som], t.position, Quaternion.identity) as GameObject;
            item.transform.parent = t;
            globalData.dataGlobal.liczbaItemow++;
        }
    }
}

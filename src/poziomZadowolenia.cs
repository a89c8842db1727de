/*
 * Drains the shared poziomZadowolenia value from 1 by 1/30 per second, so it reaches 0 after about
 * 30 s, and scales rt's x to match.
 */
using UnityEngine;

public class poziomZadowolenia : MonoBehaviour {

    public RectTransform rt;
    
    void Start () {
        globalData.dataGlobal.poziomZadowolenia = 1;
    }
	
	void Update () {
        if (globalData.dataGlobal.poziomZadowolenia >= 0)
        {
            globalData.dataGlobal.poziomZadowolenia = globalData.dataGlobal.poziomZadowolenia - Time.deltaTime/(30);
            rt.localScale = new Vector3(globalData.dataGlobal.poziomZadowolenia, 1);
        }
    }
}

/*
 * A traffic car steered by a NavMeshAgent. On Awake it heads for a random point from the shared
 * p_ulica array. It then checks on a repeating timer whose interval, between 3 and 5 s, is chosen
 * once. If it is more than 250 units from the auto_target object, it removes itself from the
 * shared auta list, is destroyed and decrements liczbaAut. Otherwise, if it has no path or has
 * stopped, it picks a new random point.
 */
using System.Collections.Generic;
using UnityEngine;

public class samochod_ctrl : MonoBehaviour {

    public Transform gracz;
    NavMeshAgent agent;
    Transform body;
    Transform psc;
    int nextPos;
    void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        gracz = GameObject.FindGameObjectWithTag("auto_target").transform;

        GameObject om = globalData.dataGlobal.p_ulica[Random.Range(0, globalData.dataGlobal.p_ulica.Length)];
        agent.destination = om.transform.position;

        InvokeRepeating("odlegloscDoGracza", 1f, Random.Range(3f, 5f));

    }

    void odlegloscDoGracza()
    {
        if (Vector3.Distance(gracz.transform.position, transform.position) > 250f)
        {
            globalData.dataGlobal.auta.Remove(transform.gameObject);
            Destroy(transform.gameObject);
            globalData.dataGlobal.liczbaAut--;
        }
        else if (!agent.hasPath || agent.velocity.sqrMagnitude == 0)
        {
            GameObject om = globalData.dataGlobal.p_ulica[Random.Range(0, globalData.dataGlobal.p_ulica.Length)];
            agent.destination = om.transform.position;
        }
    }
}

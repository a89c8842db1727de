/*
 * Every 0.1 s, after a 0.3 s delay, casts one ray 10 units backward from camTarget and one ray 8
 * units up from this object. If either ray hits a collider, SmoothFollow2's distance is set to 3;
 * otherwise it is set back to 8.
 */
using UnityEngine;

public class przybizKamere : MonoBehaviour {

    SmoothFollow2 sm2;
    public Transform camTarget;
    void Start () {
        sm2 = transform.GetComponent<SmoothFollow2>();
        InvokeRepeating("rayV",0.3f,0.1f);
    }
	
    void rayV()
    {
        RaycastHit hit;
        Physics.Raycast(camTarget.position, camTarget.TransformDirection(Vector3.back), out hit, 10f);

        RaycastHit hit2;
        Physics.Raycast(transform.position, transform.up, out hit2, 8f);

        if (hit.collider != null || hit2.collider != null)
        {
            sm2.distance = 3f;
        }
        else
        {
            sm2.distance = 8f;
        }
    }
}

// Replacement for the camera-follow script on the main camera (not the original script): each
// frame the camera stands distance behind and height above its target, looking at it.
using UnityEngine;

public class SmoothFollow2 : MonoBehaviour {
    public Transform target;
    public float distance = 8;
    public float height = 3;

    void LateUpdate () {
        if (target == null) return;
        transform.position = target.position - target.forward * distance + Vector3.up * height;
        transform.LookAt(target);
    }
}

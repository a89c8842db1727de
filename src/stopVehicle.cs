/*
 * A hold-to-brake UI button. Pressing sets vc.stop, and while the button is held Update adds frame
 * time until it passes one second, then sets vc.goBackward so the vehicle reverses. Releasing
 * clears both flags and resets the timer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class stopVehicle : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public Transform mainCharacter;
    public vehicleController vc;
    float time;

    void Update()
    {
        if(vc.stop)
        {
            if(time <= 1f)
            {
                time = time + Time.deltaTime;
            }
            else
            {
                vc.goBackward = true;
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        vc.stop = true;
        time = time + Time.deltaTime;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        vc.stop = false;
        vc.goBackward = false;
        time = 0f;
    }

    
}

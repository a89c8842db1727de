/*
 * Holds vehicleController.drive true while the pointer is pressed on this UI element and false
 * once it is released.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class gasVehicle : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

  public Transform mainCharacter;
  public vehicleController vc;

	public void OnPointerDown (PointerEventData eventData){
    vc.drive = true;
  }

  public void OnPointerUp(PointerEventData eventData){
    vc.drive = false;
  }
}

/*
 * Receives UI drag events. Only OnDrag acts, logging a message on each drag movement; begin and
 * end do nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class onDragRebuildGrid : MonoBehaviour  , IBeginDragHandler, IDragHandler, IEndDragHandler {
    
    public void OnBeginDrag(PointerEventData eventdata) {
		}

		public void OnDrag(PointerEventData eventdata) {

            Debug.Log("works");

		}

		public void OnEndDrag(PointerEventData eventData) {

		}
}

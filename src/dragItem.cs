using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// An inventory item: a stack of one mineral, its count kept in PlayerPrefs under the item's tag.
/// While dragged it leaves its slot; when no slot takes it, it goes back.
/// </summary>
public class dragItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

    public static GameObject itemBeingDragged;
    public bool craftMode;
    public int countOfItem;
    public Text countText;
    Transform startParent;

    void Start()
    {
        countOfItem = PlayerPrefs.GetInt(transform.tag);
        countText.text = "x" + countOfItem.ToString();
    }

    public void activateCount()
    {
        zmienCount(1);
    }

    public void subtractValue()
    {
        zmienCount(-1);
    }

    void zmienCount(int ile)
    {
        countOfItem = PlayerPrefs.GetInt(transform.tag) + ile;
        PlayerPrefs.SetInt(transform.tag, countOfItem);
        countText.text = "x" + countOfItem.ToString();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        itemBeingDragged = gameObject;
        startParent = transform.parent;
        transform.SetParent(transform.root);
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        itemBeingDragged = null;
        if (transform.parent == transform.root)
        {
            transform.SetParent(startParent);
            transform.localPosition = Vector3.zero;
        }
    }
}

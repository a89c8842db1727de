// Stand-in for the Unity engine's UI and event system (not the engine): the widgets keep what the
// scripts set; the host calls the pointer and drag handlers as the engine's input would.
using System;

namespace UnityEngine.UI {

public class Image : Behaviour {
    float fill = 1;
    public Sprite sprite;
    public float fillAmount { get { return fill; } set { fill = Math.Clamp(value, 0, 1); } }
}

public class Text : Behaviour {
    public string text = "";
}

public class Button : Behaviour {
    public bool interactable = true;
}
}

namespace UnityEngine.EventSystems {

public class PointerEventData {
    public Vector2 position;
}

public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
public interface IDragHandler { void OnDrag(PointerEventData eventData); }
public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

// Stand-in for the Unity engine (not the engine): objects, components, the hierarchy and the
// script base class, written from what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {
    static int lastId;
    internal int id = ++lastId;
    internal bool destroyed;
    string objectName = "";
    public virtual string name { get { return objectName; } set { objectName = value; } }

    static bool gone(Object o) { return (object)o == null || o.destroyed; }
    // A destroyed object compares equal to null, as in the engine.
    public static bool operator ==(Object a, Object b) { return gone(a) || gone(b) ? gone(a) && gone(b) : ReferenceEquals(a, b); }
    public static bool operator !=(Object a, Object b) { return !(a == b); }
    public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && destroyed; }
    public override int GetHashCode() { return id; }

    /// <summary>
    /// Only GameObjects can be copied in this stub: any other Object fails the cast and throws,
    /// whereas Unity's Instantiate also accepts a component and copies its object.
    /// </summary>
    public static Object Instantiate(Object original) { return EngineHost.clone((GameObject)original, null); }
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        return EngineHost.clone((GameObject)original, new Tuple<Vector3, Quaternion>(position, rotation));
    }
    public static void Destroy(Object obj) { EngineHost.destroyLater(obj); }
    public static void DestroyObject(Object obj) { EngineHost.destroyLater(obj); }
    public static T[] FindObjectsOfType<T>() where T : Component {
        return EngineHost.live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    internal Object copy() { Object o = (Object)MemberwiseClone(); o.id = ++lastId; return o; }
}

public class GameObject : Object {
    internal List<Component> components = new List<Component>();
    internal bool asset;
    bool active = true;
    public string tag = "Untagged";
    public Transform transform { get; internal set; }
    public GameObject gameObject { get { return this; } }

    /// <summary>
    /// Of the listed types, this stub honours only RectTransform, which picks the transform kind;
    /// Unity adds every listed component.
    /// </summary>
    public GameObject(string name, params Type[] components) {
        this.name = name;
        bool rect = components.Contains(typeof(RectTransform));
        transform = rect ? new RectTransform() : new Transform();
        attach(transform);
        EngineHost.objects.Add(this);
    }

    public bool activeSelf { get { return active; } }
    public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

    public void SetActive(bool value) {
        if (value == active) return;
        List<GameObject> all = EngineHost.tree(this);
        bool[] before = all.Select(g => g.activeInHierarchy).ToArray();
        active = value;
        for (int i = 0; i < all.Count; i++) {
            if (before[i] == all[i].activeInHierarchy) continue;
            if (value) { if (EngineHost.loaded && !asset) EngineHost.wake(all[i]); }
            else foreach (MonoBehaviour m in all[i].components.OfType<MonoBehaviour>().ToList())
                if (m.awoken && m.enabled) EngineHost.call(m, "OnDisable");
        }
    }

    internal void attach(Component c) { c.gameObject = this; components.Add(c); }

    public T AddComponent<T>() where T : Component {
        T c = Activator.CreateInstance<T>();
        attach(c);
        if (c is MonoBehaviour && EngineHost.loaded && !asset && activeInHierarchy) EngineHost.wake(c as MonoBehaviour);
        return c;
    }

    public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
    public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }

    public static GameObject Find(string name) { return EngineHost.live().FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
    /// <summary>
    /// An undefined tag gives null here, and an empty array from FindGameObjectsWithTag, unlike
    /// Unity, which throws for both.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
    public static GameObject[] FindGameObjectsWithTag(string tag) {
        return EngineHost.live().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
    }
}

public class Component : Object {
    GameObject owner;
    public GameObject gameObject { get { return owner; } internal set { owner = value; } }
    public Transform transform { get { return owner.transform; } }
    public string tag { get { return owner.tag; } set { owner.tag = value; } }
    public override string name { get { return owner.name; } set { owner.name = value; } }
    public T GetComponent<T>() { return owner.GetComponent<T>(); }
    public Component GetComponent(string type) { return owner.GetComponent(type); }
    // Calls the method on every script of the object, private ones too.
    public void SendMessage(string methodName) {
        foreach (MonoBehaviour m in owner.components.OfType<MonoBehaviour>().ToList()) EngineHost.call(m, methodName);
    }
}

public class Behaviour : Component {
    bool on = true;
    public bool enabled {
        get { return on; }
        set {
            if (on == value) return;
            on = value;
            MonoBehaviour m = this as MonoBehaviour;
            if (m != null && m.awoken && gameObject.activeInHierarchy) EngineHost.call(m, value ? "OnEnable" : "OnDisable");
        }
    }
}

public class MonoBehaviour : Behaviour {
    internal bool awoken, started;

    public void Invoke(string methodName, float time) { EngineHost.invokes.Add(new EngineHost.Invocation(this, methodName, time, -1)); }
    public void InvokeRepeating(string methodName, float time, float repeatRate) {
        EngineHost.invokes.Add(new EngineHost.Invocation(this, methodName, time, repeatRate));
    }
    public void CancelInvoke() { EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.target, this)); }
    public void CancelInvoke(string methodName) { EngineHost.invokes.RemoveAll(i => ReferenceEquals(i.target, this) && i.method == methodName); }
    public bool IsInvoking(string methodName) { return EngineHost.invokes.Any(i => ReferenceEquals(i.target, this) && i.method == methodName); }
    /// <summary>
    /// Returns nothing in this stub, while Unity's StartCoroutine returns a Coroutine that can be
    /// passed to StopCoroutine.
    /// </summary>
    public void StartCoroutine(IEnumerator routine) { EngineHost.startCoroutine(this, routine); }
}

public class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public enum Space { World, Self }

[AttributeUsage(AttributeTargets.Field)]
public class HeaderAttribute : Attribute {
    public HeaderAttribute(string header) {}
}

public class Transform : Component, IEnumerable {
    internal Transform holder;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Vector3 position {
        // Parent scale is ignored here: localScale never enters position, whereas Unity scales a
        // local position by the parents' scale.
        get { return holder == null ? localPosition : holder.position + holder.rotation * localPosition; }
        set { localPosition = holder == null ? value : Quaternion.Inverse(holder.rotation) * (value - holder.position); }
    }
    public Quaternion rotation {
        get { return holder == null ? localRotation : holder.rotation * localRotation; }
        set { localRotation = holder == null ? value : Quaternion.Inverse(holder.rotation) * value; }
    }
    public Vector3 eulerAngles {
        get { return rotation.eulerAngles; }
        set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
    }
    public Vector3 localEulerAngles {
        get { return localRotation.eulerAngles; }
        set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
    }
    public Vector3 forward { get { return rotation * Vector3.forward; } }
    public Vector3 up { get { return rotation * Vector3.up; } }

    public Transform parent { get { return holder; } set { SetParent(value, true); } }
    public Transform root { get { return holder == null ? this : holder.root; } }
    public int childCount { get { return children.Count; } }
    public Transform GetChild(int index) { return children[index]; }
    /// <summary>
    /// Matches only direct children by exact name; Unity's FindChild also follows paths such as
    /// a/b.
    /// </summary>
    public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
    public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

    public void SetParent(Transform parent) { SetParent(parent, true); }
    public void SetParent(Transform parent, bool worldPositionStays) {
        Vector3 p = position;
        Quaternion r = rotation;
        if (holder != null) holder.children.Remove(this);
        holder = parent;
        if (parent != null) parent.children.Add(this);
        if (worldPositionStays) { position = p; rotation = r; }
    }

    public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
    public void Rotate(Vector3 eulers, Space relativeTo) {
        if (relativeTo == Space.Self) Rotate(eulers);
        else rotation = Quaternion.Euler(eulers.x, eulers.y, eulers.z) * rotation;
    }
    public void RotateAround(Vector3 point, Vector3 axis, float angle) {
        Quaternion q = Quaternion.AngleAxis(angle, axis);
        position = point + q * (position - point);
        rotation = q * rotation;
    }
    public void LookAt(Transform target) { LookAt(target.position); }
    public void LookAt(Vector3 worldPosition) {
        if ((worldPosition - position).sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(worldPosition - position);
    }
    public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
}

public class RectTransform : Transform {}
}

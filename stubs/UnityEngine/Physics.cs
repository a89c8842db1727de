// Stand-in for the Unity engine (not the engine): plain physics with no solver. Every collider is
// an axis-aligned box around its object; rays, triggers, contacts, the character controller, the
// navigation agent and the wheels do just enough for the game's rules.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Collider : Component {
    public bool enabled = true;
    public bool isTrigger;
    internal virtual Vector3 half { get { return Vector3.one / 2; } }
    internal virtual Vector3 centre { get { return transform.position; } }
    internal bool live { get { return enabled && !destroyed && !gameObject.destroyed && !gameObject.asset && gameObject.activeInHierarchy; } }
    internal bool overlaps(Collider o, Vector3 at, float margin) {
        Vector3 d = at - o.centre, h = half + o.half;
        return Math.Abs(d.x) < h.x + margin && Math.Abs(d.y) < h.y + margin && Math.Abs(d.z) < h.z + margin;
    }
    internal bool body(bool movingOnly) {
        for (Transform t = transform; t != null; t = t.parent) {
            Rigidbody r = t.GetComponent<Rigidbody>();
            if (r != null && !(movingOnly && r.isKinematic) || !movingOnly && t.GetComponent<CharacterController>() != null) return true;
        }
        return false;
    }
}

public class BoxCollider : Collider {
    public Vector3 center;
    public Vector3 size = Vector3.one;
    internal override Vector3 half { get { return size / 2; } }
    internal override Vector3 centre { get { return transform.position + center; } }
}

public class CapsuleCollider : Collider {
    public float radius = 0.5f;
    public float height = 2;
    internal override Vector3 half { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }
}

public class CharacterController : Collider {
    public float radius = 0.5f;
    public float height = 2;
    internal override Vector3 half { get { return new Vector3(radius, Math.Max(height / 2, radius), radius); } }

    // Moves axis by axis and stops against solid colliders in the way.
    public void Move(Vector3 motion) {
        if (!enabled) return;
        Vector3 p = transform.position;
        for (int axis = 0; axis < 3; axis++) {
            if (motion[axis] == 0) continue;
            Vector3 next = p;
            next[axis] += motion[axis];
            foreach (Collider c in Physics.colliders())
                if (!c.isTrigger && c.transform.root != transform.root && overlaps(c, next, -1e-4f) && !overlaps(c, p, -1e-4f))
                    next[axis] = c.centre[axis] + (motion[axis] > 0 ? -1 : 1) * (c.half[axis] + half[axis]);
            p = next;
        }
        transform.position = p;
    }
}

public class Rigidbody : Component {
    public bool isKinematic;
    public Vector3 centerOfMass;
    internal float speed;

    // The wheels below a moving body share its speed: motor torque speeds it up, brakes slow it to 0.
    internal void step() {
        List<WheelCollider> wheels = EngineHost.tree(gameObject).SelectMany(g => g.components.OfType<WheelCollider>()).ToList();
        // Only bodies with wheels below them move, along their forward axis at the wheels' shared
        // speed. There is no gravity, mass or velocity as a Unity Rigidbody has.
        if (isKinematic || wheels.Count == 0) return;
        speed += wheels.Sum(w => w.motorTorque) / 100 * Time.fixedDeltaTime;
        float brake = wheels.Sum(w => w.brakeTorque) / 100 * Time.fixedDeltaTime;
        speed = Math.Abs(speed) <= brake ? 0 : speed - Math.Sign(speed) * brake;
        foreach (WheelCollider w in wheels) w.rpm = speed / (2 * (float)Math.PI * w.radius) * 60;
        transform.position = transform.position + transform.forward * speed * Time.fixedDeltaTime;
    }
}

public class WheelCollider : Collider {
    public float radius = 0.5f;
    public float motorTorque;
    public float brakeTorque;
    /// <summary>
    /// Nothing here reads the steer angle, so the body never turns; in Unity it steers the wheel.
    /// </summary>
    public float steerAngle;
    public float rpm { get; internal set; }
    /// <summary>
    /// Gives the wheel object's own pose; Unity's pose adds suspension travel, steering and spin.
    /// </summary>
    public void GetWorldPose(out Vector3 pos, out Quaternion quat) { pos = transform.position; quat = transform.rotation; }
}

public class Collision {
    public Collider collider;
}

public struct RaycastHit {
    public Vector3 point;
    public Collider collider;
    public Transform transform { get { return collider == null ? null : collider.transform; } }
}

public static class Physics {
    internal static HashSet<Tuple<Collider, Collider>> pairs = new HashSet<Tuple<Collider, Collider>>();
    internal static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

    internal static List<Collider> colliders() {
        return EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>())
            .Where(c => c.live && !(c is WheelCollider)).ToList();
    }

    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) {
        return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
    }

    // The nearest solid collider along the ray (triggers are not hit); one the ray starts inside is not seen.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
        hitInfo = new RaycastHit();
        Vector3 d = direction.normalized;
        float best = maxDistance;
        // Triggers are always skipped here; Unity's raycasts hit them unless queriesHitTriggers is
        // off or the call says otherwise.
        foreach (Collider c in colliders().Where(c => !c.isTrigger)) {
            Vector3 lo = c.centre - c.half, hi = c.centre + c.half;
            float near = 0, far = float.PositiveInfinity;
            bool inside = true;
            for (int a = 0; a < 3 && near <= far; a++) {
                inside &= origin[a] > lo[a] && origin[a] < hi[a];
                if (Math.Abs(d[a]) < 1e-9f) { if (origin[a] < lo[a] || origin[a] > hi[a]) near = float.PositiveInfinity; continue; }
                float t1 = (lo[a] - origin[a]) / d[a], t2 = (hi[a] - origin[a]) / d[a];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            if (inside || near > far || near > best) continue;
            best = near;
            hitInfo = new RaycastHit { point = origin + d * near, collider = c };
        }
        return hitInfo.collider != null;
    }

    // Each fixed step: moving bodies, then trigger messages and the start of contacts.
    internal static void step() {
        foreach (Rigidbody r in EngineHost.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) r.step();
        List<Collider> all = colliders().OrderBy(c => c.id).ToList();
        HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>(), contacts = new HashSet<Tuple<Collider, Collider>>();
        for (int i = 0; i < all.Count; i++)
            for (int j = i + 1; j < all.Count; j++) {
                Collider a = all[i], b = all[j];
                if (a.transform.root == b.transform.root) continue;
                Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                if ((a.isTrigger || b.isTrigger) && (a.body(false) || b.body(false)) && a.overlaps(b, a.centre, 0)) now.Add(pair);
                else if (!a.isTrigger && !b.isTrigger && (a.body(true) || b.body(true)) && a.overlaps(b, a.centre, 0.01f)) contacts.Add(pair);
            }
        foreach (Tuple<Collider, Collider> p in now) tell(p, pairs.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
        foreach (Tuple<Collider, Collider> p in pairs.Where(p => !now.Contains(p) && p.Item1.live && p.Item2.live).ToList()) tell(p, "OnTriggerExit");
        // Only OnCollisionEnter is sent here; Unity also sends OnCollisionStay and
        // OnCollisionExit.
        foreach (Tuple<Collider, Collider> p in contacts.Where(p => !touching.Contains(p))) {
            foreach (MonoBehaviour m in p.Item1.gameObject.components.OfType<MonoBehaviour>().ToList()) EngineHost.call(m, "OnCollisionEnter", new Collision { collider = p.Item2 });
            foreach (MonoBehaviour m in p.Item2.gameObject.components.OfType<MonoBehaviour>().ToList()) EngineHost.call(m, "OnCollisionEnter", new Collision { collider = p.Item1 });
        }
        pairs = now;
        touching = contacts;
    }

    static void tell(Tuple<Collider, Collider> p, string message) {
        foreach (MonoBehaviour m in p.Item1.gameObject.components.OfType<MonoBehaviour>().ToList()) EngineHost.call(m, message, p.Item2);
        foreach (MonoBehaviour m in p.Item2.gameObject.components.OfType<MonoBehaviour>().ToList()) EngineHost.call(m, message, p.Item1);
    }
}

public class NavMeshAgent : Behaviour {
    Vector3 target;
    public float speed = 3.5f;
    public Vector3 velocity { get; private set; }
    public bool hasPath { get; private set; }
    public Vector3 destination { get { return target; } set { target = value; hasPath = true; } }

    // Straight toward the destination at its speed; on arrival it stands still.
    internal void step() {
        if (!enabled || !hasPath) return;
        Vector3 way = target - transform.position;
        // The agent walks a straight line, with no path around obstacles, no acceleration and no
        // stopping distance, unlike Unity's agent on a baked NavMesh.
        if (way.magnitude <= speed * Time.deltaTime) {
            transform.position = target;
            velocity = Vector3.zero;
            hasPath = false;
        } else {
            velocity = way.normalized * speed;
            transform.position = transform.position + velocity * Time.deltaTime;
        }
    }
}
}

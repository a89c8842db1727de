// Stand-in for the Unity engine (not the engine): animation, sound, effects, lights and cameras
// keep the state the scripts set and read; nothing is drawn or heard.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Animator : Behaviour {
    // Set by the host: the state the animator rests in, and how long any other state plays.
    public string entryState = "";
    public float clipLength = 1;
    public float speed = 1;
    string state;
    float played;
    Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public void Play(string stateName) { state = stateName; played = 0; }
    public void SetBool(string name, bool value) { bools[name] = value; }
    public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    public bool IsInTransition(int layerIndex) { return false; }
    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(state ?? entryState); }

    internal void step() {
        if (!enabled || state == null || state == entryState) return;
        played += Time.deltaTime * speed;
        if (played >= clipLength) state = entryState;
    }
}

public struct AnimatorStateInfo {
    readonly string state;
    internal AnimatorStateInfo(string state) { this.state = state; }
    public bool IsName(string name) { return state == name; }
}

public class AudioClip : Object {}

public class AudioSource : Behaviour {
    public AudioClip clip;
    public float volume = 1;
    public bool isPlaying { get; private set; }
    // What was played, for a host that wants to hear it: how many times, and the last clip.
    public int playCount;
    public AudioClip lastClip;

    public void Play() { isPlaying = true; playCount++; lastClip = clip; }
    public void Stop() { isPlaying = false; }
    public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
    public void PlayOneShot(AudioClip clip, float volumeScale) { playCount++; lastClip = clip; }
}

public class ParticleSystem : Component {
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Stop() { isPlaying = false; }
}

public class Renderer : Component {
    public bool enabled = true;
}

public class MeshRenderer : Renderer {}

public class LineRenderer : Renderer {
    Vector3[] points = new Vector3[0];
    public void SetPositions(Vector3[] positions) { points = (Vector3[])positions.Clone(); }
}

public class Light : Behaviour {
    public Color color = Color.white;
}

public class Camera : Behaviour {
    public float fieldOfView = 60;
    // The enabled camera of the first active object tagged MainCamera.
    public static Camera main {
        get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
    }
}

public class Sprite : Object {}
}

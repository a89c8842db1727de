// Replacement for the on-screen joystick package's input manager (not the package): the current
// value of each named axis, which the host's joystick sets.
using System.Collections.Generic;

namespace CnControls {

public static class CnInputManager {
    static Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
    public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
}
}

// Stand-in for the input packages (Standard Assets CrossPlatformInput and Easy Touch's ETCInput,
// outside code, not here): named axes that the host sets, as the on-screen stick would; an axis
// never set reads 0.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}

public static class ETCInput
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
    public static void SetAxis(string name, float value) => axes[name] = value;
}

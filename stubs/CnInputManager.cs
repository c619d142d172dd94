// Stand-in for CnControls (outside code: the on-screen stick and buttons): a small replacement
// that reads the engine stand-in's input, which the host sets.
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        public static float GetAxis(string axisName) => Input.GetAxis(axisName);
        public static bool GetButton(string buttonName) => Input.GetButton(buttonName);
    }
}

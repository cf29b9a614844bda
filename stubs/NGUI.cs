// Stand-ins for NGUI's widgets: the label holds its text, and the joystick holds its thumb's position,
// which the touch (here the host) sets.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }

public class UIJoystick : MonoBehaviour { public Vector3 position; }

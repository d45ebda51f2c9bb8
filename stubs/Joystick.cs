// Stand-in for the on-screen joystick asset: input is the stick's offset (-1..1), set by the host as a finger would.
using UnityEngine;

public class Joystick : MonoBehaviour
{
    public Vector2 input;
}

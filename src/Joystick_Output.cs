/*
 * Copies the assigned joystick's input x and y into public fields every frame.
 */
using UnityEngine;
using UnityEngine.UI;
/// 摇杆的脚本
public class Joystick_Output : MonoBehaviour
{
    // 使用的摇杆
    public Joystick joystick;
    public float x;
    public float y;
    void Start()
    {

    }

    void Update()
    {
        x = joystick.input.x;
        y = joystick.input.y;
    }
}

/*
 * Moves the object on the XY plane each frame from both the keyboard axes and an on-screen
 * joystick, then clamps it inside a box. The two inputs are added together, so using both at once
 * moves the object twice as far. The step is per frame rather than scaled by frame time.
 */
using UnityEngine;

public enum AxisOptions{ Both, Horizontal, Vertical }

public class WatchPointMove : MonoBehaviour
{
    public Joystick joystick;
    public float X_Dir;
    public float Y_Dir;
    public float moveSpeed;
    public Vector3 min;
    public Vector3 max;


    private void Start()
    {
    }



    private void Update()
    {
        X_Dir = Input.GetAxisRaw("Horizontal");
        Y_Dir = Input.GetAxisRaw("Vertical");
        transform.position += new Vector3(X_Dir * moveSpeed, Y_Dir * moveSpeed, 0);

        // Joystick input is snapped to -1, 0 or 1, so an x of 0.7 gives 1 and an x of 0.3 gives 0,
        // and small tilts do nothing.
        X_Dir = NumChange(joystick.input.x);
        Y_Dir = NumChange(joystick.input.y);
        transform.position += new Vector3(X_Dir * moveSpeed, Y_Dir * moveSpeed, 0);

        PositionLimit();
    }



    /// <summary>
    /// 数据转化
    /// </summary>
    private float NumChange(float num)
    {
        if (num < -0.5f){
            return -1f;
        }
        else if (num > 0.5f){
            return 1f;
        }
        else{
            return 0f;
        }
    }

    /// <summary>
    /// 位置限制
    /// </summary>
    private void PositionLimit()
    {
        Vector3 newPos = transform.position;
        newPos.x = Mathf.Clamp(newPos.x, min.x, max.x);
        newPos.y = Mathf.Clamp(newPos.y, min.y, max.y);
        // z is set to 0 regardless of min.z and max.z.
        newPos.z = 0;
        transform.position = newPos;
    }
}

/*
 * Maps a slider value onto the main camera's orthographic size and mirrors the current size into a
 * field.
 */
using UnityEngine.UI;
using UnityEngine;

public class CameraSlider : MonoBehaviour
{
    //1.变量定义
    public float value;//当前数值暂存器
    public float xMin;//最小视野范围
    public float xMax;//最大视野范围
    public float size;//当前摄像机视野范围暂存器
    //2.初始化调用
    void Start()
    {
        
    }

    //调参
    private void Update()
    {
        size = Camera.main.orthographicSize;
    }

    public void CameraSliderAbjust(float value_send)
    {
        value = value_send;
        // Linear mapping: xMin 5, xMax 10 and value 0.4 give 5 + 5 × 0.4 = 7.
        Camera.main.orthographicSize = (xMin + (xMax - xMin) * value);
        size = Camera.main.orthographicSize;
    }
}

/*
 * Handles a slingshot bird. While held it follows the mouse, clamped to maxDis from the anchor,
 * and on release the spring joint launches it and is detached 0.1 s later. Five seconds after
 * launch it removes itself from GameManager's bird list, leaves an explosion effect and asks
 * GameManager for the next bird.
 */
using System.Collections.Generic;
using UnityEngine;

public class Bird : MonoBehaviour
{
    //基础属性面板
    [Header("基础属性")]
    bool isClick;
    public float maxDis = 3f;
    public SpringJoint2D SpringJoint;
    Rigidbody2D rg;
    public bool isflying;
    //绘制线条属性
    [Header("线条渲染器")]
    public LineRenderer right;
    public Transform rightPos;
    public LineRenderer left;
    public Transform leftPos;
    //爆炸特效
    [Header("特效组件")]
    public GameObject boom;
    //初始化
    private void Awake()
    {
        SpringJoint = GetComponent<SpringJoint2D>();
        rg = GetComponent<Rigidbody2D>();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (isClick)
        {
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Adding minus the camera z returns the mouse-derived point, which sits on the camera
            // plane, to z 0.
            transform.position += new Vector3(0, 0, -Camera.main.transform.position.z);//修改z轴

            if (Vector3.Distance(transform.position, rightPos.position) > maxDis)
            {
                Vector3 normalized = (transform.position - rightPos.position).normalized;
                normalized *= maxDis;
                // With maxDis 3, a point 4 units away is pulled in to 3 units along the same ray.
                this.transform.position = normalized + rightPos.position;
            }
        }

        Line();
    }

    //按下左键
    private void OnMouseDown()
    {
        // A bird that has left the sling can no longer be dragged.
        if (isflying)
            return;

        isClick = true;
        rg.isKinematic = true;
    }

    //松开左键
    private void OnMouseUp()
    {
        if (isflying)
            return;

        isClick = false;
        // With physics restored, the spring pulls the bird toward the anchor until Fly disables
        // the joint.
        rg.isKinematic = false;
        Invoke("Fly", 0.1f);
    }

    //弹弓脱离
    private void Fly()
    {
        isflying = true;
        SpringJoint.enabled = false;
        Invoke("Next", 5f);
    }

    //线的绘制
    private void Line()
    {
        if (isflying)
        {
            right.enabled = false;
            left.enabled = false;
        }
        else
        {
            right.enabled = true;
            left.enabled = true;
        }

        // The lines are repositioned even while they are hidden.
        right.SetPosition(0, rightPos.position);
        right.SetPosition(1, transform.position);
        left.SetPosition(0, leftPos.position);
        left.SetPosition(1, transform.position);
    }

    //自动销毁
    private void Next()
    {
        //在鸟列表中移除这只鸟，不然会返回null
        GameManager._instance.birds.Remove(this);
        Destroy(gameObject);
        // The position is still valid here because Destroy takes effect at the end of the frame.
        Instantiate(boom, transform.position, Quaternion.identity);
        //自动切换下一只鸟
        GameManager._instance.NextBird();
    }
}

/*
 * Drives a slingshot firecracker. While held it follows the mouse within maxDis of the anchor; on
 * release the spring joint launches it and is detached 0.1 s later. In flight a click, or an
 * optional countdown, detonates it through BoomCollider. Pause state, the selected type, the ammo
 * count and the loaded flag are shared through the GameController.
 */
using UnityEngine;
using UnityEngine.UI;

public class Banger : MonoBehaviour
{
    //基础属性面板
    [Header("基础属性")]
    public SpringJoint2D SpringJoint;
    Rigidbody2D rg;
    bool isClick;
    public float maxDis = 3f;
    bool flying;
    bool gameIsPaused;
    //绘制线条属性
    [Header("线条渲染器")]
    public LineRenderer right;
    public Transform rightPos;
    public LineRenderer left;
    public Transform leftPos;
    //倒数显示功能
    [Header("爆炸倒数")]
    public Text Num;
    public float countBackwards;
    float timeLoad;
    public float showTime;
    public GameObject boomCollider;
    //特效部分
    [Header("特效组件")]
    public GameObject fireBanger;
    public GameObject boom;
    //初始化
    void Awake()
    {
        SpringJoint = GetComponent<SpringJoint2D>();
        rg = GetComponent<Rigidbody2D>();

        fireBanger.SetActive(false);
        Num.text = " ";
    }

    // Start is called before the first frame update
    void Start()
    {
        right = GameObject.Find("right").GetComponent<LineRenderer>();
        left = GameObject.Find("left").GetComponent<LineRenderer>();
        rightPos = GameObject.Find("rightPos").GetComponent<Transform>();
        leftPos = GameObject.Find("leftPos").GetComponent<Transform>();

        // Marks a projectile as loaded; Delete checks this flag to decide whether to request a
        // reload.
        GameObject.Find("GameController").GetComponent<GameController>().hasBanger = true;
    }

    // Update is called once per frame
    void Update()
    {
        //检测是否暂停
        gameIsPaused = GameObject.Find("GameController").GetComponent<GameController>().gameIsPaused;


        if (isClick && !flying && !gameIsPaused)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y,45f);
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // ScreenToWorldPoint with the mouse's zero z lands on the camera plane, so adding
            // minus the camera z puts the banger back at z 0.
            transform.position += new Vector3(0, 0, -Camera.main.transform.position.z);//修改z轴

            // Clamps the drag radius around rightPos: with maxDis 3 and the mouse 5 units away, it
            // is placed 3 units out along the same direction.
            if (Vector3.Distance(transform.position, rightPos.position) > maxDis)
            {
                Vector3 normalized = (transform.position - rightPos.position).normalized;
                normalized *= maxDis;
                this.transform.position = normalized + rightPos.position;
            }
        }

        Line();
        TimeRecord();//控制定时爆炸的关键机制
        // The release itself cannot trigger this, because flying only turns true in Fly 0.1 s
        // later; Delete runs 0.05 s after Explode has enabled the blast collider.
        if (Input.GetMouseButtonDown(0) && flying && !gameIsPaused)
        {
            Explode();
            Invoke("Delete",0.05f);
        }
        SelfDestroy();
    }

    //按下左键
    private void OnMouseDown()
    {
        //如果游戏暂停从而无法创造出点击事件
        if (gameIsPaused)
            return;

        isClick = true;
        rg.isKinematic = true;

        if (!flying)
        {
            //音效部分
            SoundManager.SpringPlay();
        }
    }

    //松开左键
    private void OnMouseUp()
    {
        //如果游戏暂停从而无法创造出点击事件
        if (gameIsPaused)
            return;

        isClick = false;
        // Turning physics back on lets the still-enabled spring joint pull the banger toward the
        // anchor until Fly detaches it.
        rg.isKinematic = false;
        // A second release before Fly has run is the same shot.
        bool released = IsInvoking("Fly");
        Invoke("Fly", 0.1f);
        fireBanger.SetActive(true);//激活火花特效

        if (!flying && !released)
        {
            //音效部分
            SoundManager.SpringFlyingPlay();
            // Ammo is spent once per launch, and clearing hasBanger lets Delete request a reload.
            GameObject.Find("GameController").GetComponent<GameController>().bangerNum--;
            GameObject.Find("GameController").GetComponent<GameController>().hasBanger = false;
        }


        //Nian人物动态
        if (GameObject.Find("Nian") != null)
        {
            GameObject.Find("Nian").GetComponent<Nian>().SetCharacterState("reload");
        }
    }

    //弹弓脱离
    private void Fly()
    {
        flying = true;
        SpringJoint.enabled = false;
    }

    //线的绘制
    private void Line()
    {
        if (flying)
        {
            right.enabled = false;
            left.enabled = false;
        }
        else
        {
            right.enabled = true;
            left.enabled = true;
        }

        right.SetPosition(0, rightPos.position);
        right.SetPosition(1, transform.position);
        left.SetPosition(0, leftPos.position);
        left.SetPosition(1, transform.position);
    }

    //时间触发的爆炸
    private void TimeRecord()
    {
        //如果为无时间状态，即0，则停止逻辑输出
        if (countBackwards == 0)
            return;
        //如果已经开始飞行
        if(flying)
        {
            //每1秒执行一次
            if(timeLoad > 1f)
            {
                // A tick fires once timeLoad passes 1 s and then restarts from zero, so each tick
                // lasts slightly over a second. With countBackwards 4, ticks go to 3, 2 and 1,
                // which schedules Explode 0.9 s later, and then to 0, which calls Delete.
                timeLoad = 0f;
                countBackwards--;
                //如果以倒数为1，执行爆炸
                if(countBackwards == 1)
                {
                    //延迟爆炸
                    Invoke("Explode",0.9f);
                }
                //销毁已爆炸炸弹
                if (countBackwards == 0)
                    Delete();
            }
            else
            {
                timeLoad += Time.deltaTime;
            }
        }
        //倒计时时钟
        if(countBackwards <= showTime && countBackwards != 0)
        {
            // Digits appear only once the count is at or below showTime; until then the text stays
            // blank as set in Awake.
            Num.text = countBackwards.ToString();
        }
    }

    //引爆机制（除时间引爆还有手动引爆）
    public void Explode()
    {
        //爆炸碰撞
        boomCollider.GetComponent<BoomCollider>().Boom();
        Instantiate(boom, transform.position, Quaternion.identity);
        SoundManager.BoomPlay();
    }

    //射出之后销毁--用来计数弹药用的
    public void Delete()
    {
        // Reloads only if no other projectile has marked itself loaded since this one was fired.
        if (!GameObject.Find("GameController").GetComponent<GameController>().hasBanger)
        {
            GameObject.Find("GameController").GetComponent<GameController>().LoadBanger();
        }

        Destroy(this.gameObject);
    }

    //选择策划后销毁
    public void SelfDestroy()
    {
        // Switching the selected type before launch removes the banger with an explosion effect;
        // bangerNum only drops on release, so a banger removed before release costs none.
        if(GameObject.Find("GameController").GetComponent<GameController>().currentType != "Banger" && !flying)
        {
            Instantiate(boom, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }
}

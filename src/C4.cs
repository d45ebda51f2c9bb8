/*
 * Drives a slingshot C4 charge that is dragged, launched and drawn like the banger, but has no
 * click-to-detonate. A click in flight sets the countdown to showTime, which swaps the sprite,
 * starts the phone ring and blocks further clicks. The countdown then triggers Explode and finally
 * Delete. Pause state, the selected type and the loaded flag are shared through the
 * GameController, and c4Num drops once per launch.
 */
using UnityEngine;
using UnityEngine.UI;

public class C4 : MonoBehaviour
{
    //基础属性面板
    [Header("基础属性")]
    public SpringJoint2D SpringJoint;
    Rigidbody2D rg;
    bool isClick;
    bool flying;
    public float maxDis;
    bool gameIsPaused;
    //绘制线条属性
    [Header("线条渲染器")]
    public LineRenderer right;
    public Transform rightPos;
    public LineRenderer left;
    public Transform leftPos;
    //倒数显示功能
    [Header("爆炸倒数")]
    public float countBackwards;
    float timeLoad;
    public float showTime;
    SpriteRenderer render;
    public Sprite backwardsState;
    public GameObject phoneRing;//开启响铃的机制
    public GameObject boomCollider;
    public bool phoneCall;
    //特效部分
    [Header("特效组件")]
    public GameObject boom;
    public GameObject explode;
    //初始化
    void Awake()
    {
        SpringJoint = GetComponent<SpringJoint2D>();
        rg = GetComponent<Rigidbody2D>();
    }

    // Start is called before the first frame update
    void Start()
    {
        right = GameObject.Find("right").GetComponent<LineRenderer>();
        left = GameObject.Find("left").GetComponent<LineRenderer>();
        rightPos = GameObject.Find("rightPos").GetComponent<Transform>();
        leftPos = GameObject.Find("leftPos").GetComponent<Transform>();

        render = GetComponent<SpriteRenderer>();

        // Marks a projectile as loaded; Delete reloads only after a launch has cleared this flag.
        GameObject.Find("GameController").GetComponent<GameController>().hasBanger = true;
    }

    // Update is called once per frame
    void Update()
    {
        //监测是够暂停
        gameIsPaused = GameObject.Find("GameController").GetComponent<GameController>().gameIsPaused;

        if (isClick && !flying && !gameIsPaused)
        {
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 30f);
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            transform.position += new Vector3(0, 0, -Camera.main.transform.position.z);//修改z轴

            // Clamp example: with maxDis 2 and a mouse point 5 units from rightPos, the charge is
            // placed 2 units out along that line.
            if (Vector3.Distance(transform.position, rightPos.position) > maxDis)
            {
                Vector3 normalized = (transform.position - rightPos.position).normalized;
                normalized *= maxDis;
                this.transform.position = normalized + rightPos.position;
            }
        }

        Line();
        TimeRecord();//控制定时爆炸的关键机制
        SelfDestroy();
        // Skill runs after TimeRecord, so a click shortens the count in this frame and the ring
        // first shows in the next frame.
        Skill();
    }

    //按下左键
    private void OnMouseDown()
    {
        //如果游戏暂停从而无法创造出点击事件
        if (gameIsPaused)
            return;

        isClick = true;
        // Kinematic while held, so physics does not pull the charge away from the mouse.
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
        rg.isKinematic = false;
        // A second release before Fly has run is the same shot.
        bool released = IsInvoking("Fly");
        Invoke("Fly", 0.1f);

        if (!flying && !released)
        {
            //音效部分
            SoundManager.SpringFlyingPlay();
            // Only the first release of a launch spends a charge and clears hasBanger for Delete's
            // reload check.
            GameObject.Find("GameController").GetComponent<GameController>().c4Num--;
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
                // A tick lands once timeLoad passes 1 s. Starting from 3, the first tick reaches
                // 2, the next reaches 1 and schedules Explode 0.9 s later, and the next reaches 0
                // and Delete removes the charge.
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
                // Time accumulates only in flight, so a held or resting charge never counts down.
                timeLoad += Time.deltaTime;
            }
        }
        //倒计时时钟
        if(countBackwards <= showTime && countBackwards != 0)
        {
            // Entered every frame while the count is nonzero and at or below showTime; phoneCall
            // then stops Skill from resetting the count.
            phoneCall = true;
            render.sprite = backwardsState;
            phoneRing.SetActive(true);
        }
    }

    //引爆机制（除时间引爆还有手动引爆）
    public void Explode()
    {
        //爆炸碰撞
        boomCollider.GetComponent<BoomCollider>().Boom();
        // Blast damage and push come from BoomCollider; the charge itself stays until Delete.
        Instantiate(explode, transform.position, Quaternion.identity);
        SoundManager.ExplodePlay();
    }

    //射出之后销毁--用来计数弹药用的
    public void Delete()
    {
        if (!GameObject.Find("GameController").GetComponent<GameController>().hasBanger)
        {
            GameObject.Find("GameController").GetComponent<GameController>().LoadBanger();
        }

        Destroy(this.gameObject);
    }

    //选择策划后销毁
    public void SelfDestroy()
    {
        // Switching type before launch removes the charge with an effect; c4Num only drops on
        // release.
        if (GameObject.Find("GameController").GetComponent<GameController>().currentType != "C4" && !flying)
        {
            Instantiate(boom, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }

    //引爆后简易信息
    public void Skill()
    {
        if (Input.GetMouseButtonDown(0) && flying && !gameIsPaused && !phoneCall)
        {
            // With countBackwards 10 and showTime 3, a click jumps the count to 3 and the ringing
            // countdown begins.
            countBackwards = showTime;
        }
    }
}

/*
 * Drives one slingshot firework from drag to explosion. The player drags it within maxDis of
 * rightPos while two LineRenderers draw the band to leftPos and rightPos, and releasing it lets
 * the SpringJoint2D launch it and then frees it. A second click in flight stops it and sends it at
 * constant speed toward the clicked point. It explodes after its fuse countdown or on its first
 * trigger contact, and then asks the GameController for the next projectile. It reads the pause
 * flag, the current projectile type and its counters from the GameController by name each frame.
 */
using UnityEngine;

public class Fireworks : MonoBehaviour
{
    [Header("基础属性")]
    public SpringJoint2D SpringJoint;        //弹簧力
    Rigidbody2D rg;                 //拉扯标志
    bool isClick=false;             //拉扯状态
    bool flying = false;            //飞行状态

    public float maxDis;            //拉扯距离
    bool skilling = false;          //技能状态

    public Vector3 target, direction;//第二次飞行方向
    public Vector3 oldPos, newPos;
    public float angle;
    bool inTarget;                  //触碰目标

    public float moveSpeed;         //第二次飞行移动速度

    bool gameIsPaused;

    [Header("线条渲染器")]
    public LineRenderer right;
    public Transform rightPos;
    public LineRenderer left;
    public Transform leftPos;

    [Header("爆炸倒数")]
    public float countBackwards;        //click后倒数秒数
    float timeLoad = 0;
    public GameObject boomCollider;     //爆炸碰撞体

    [Header("特效组件")]
    public GameObject fireLine;     //引线烟雾
    public GameObject fireBanger;   //引线喷火效果
    public GameObject boom;         //烟雾爆炸
    public GameObject explode;      //爆炸效果
    public GameObject smoke;        //尾气烟雾

 

    void Awake()
    {
        // The spring joint stays enabled until Fly turns it off, so it is what pulls the firework
        // back toward its anchor on release.
        SpringJoint = gameObject.GetComponent<SpringJoint2D>();
        rg = gameObject.GetComponent<Rigidbody2D>();

        fireLine.SetActive(true);
        fireBanger.SetActive(false);


    }

    void Start()
    {
        right = GameObject.Find("right").GetComponent<LineRenderer>();
        left = GameObject.Find("left").GetComponent<LineRenderer>();

        rightPos = GameObject.Find("rightPos").GetComponent<Transform>();
        leftPos = GameObject.Find("leftPos").GetComponent<Transform>();

        // Marks a projectile as loaded; OnMouseUp clears this flag, and Delete checks it to decide
        // whether to spawn a replacement.
        GameObject.Find("GameController").GetComponent<GameController>().hasBanger = true;
    }

    // Update is called once per frame
    void Update()
    {
        gameIsPaused = GameObject.Find("GameController").GetComponent<GameController>().gameIsPaused;

        if (isClick && !flying && gameIsPaused==false)            // 处于点击状态，移动的最大距离,并拉伸
        {
            // While it is dragged, the sprite is held at a fixed 30 degree tilt.
            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, 30f);

            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            //取消它z轴上的变化
            transform.position += new Vector3(0, 0, -Camera.main.transform.position.z);

            // Clamps the drag to a circle around rightPos. For example, with maxDis 2 and the
            // mouse 3 units away, the firework is placed 2 units from rightPos in the same
            // direction.
            if (Vector3.Distance(transform.position, rightPos.position) > maxDis)//控制多大距离以后,不再变大
            {
                Vector3 pos = (transform.position - rightPos.position).normalized;
                pos *= maxDis;
                transform.position = pos + rightPos.position;
            }
        }

        Line();
        TimeRecord();
        SelfDestroy();
        Skill();
    }

    //弹簧球的拉伸 
    private void OnMouseDown()
    {
        //如果游戏暂停
        if (gameIsPaused) return;

        isClick = true;     //点击标志
        // A kinematic body ignores the spring while it is dragged; OnMouseUp makes it dynamic
        // again so the joint can act.
        rg.isKinematic = true;//设置运动学

        if (flying==false)
        {
            SoundManager.SpringPlay();
        }
        
    }

    //松手
    private void OnMouseUp()
    {
        //如果游戏暂停
        if (gameIsPaused) return;

        isClick = false;
        rg.isKinematic = false;

        // A second release before Fly has run is the same shot.
        bool released = IsInvoking("Fly");
        // For 0.1 s after release the spring joint keeps pulling and gives the launch velocity,
        // then Fly disables the joint and the body flies on freely.
        Invoke("Fly", 0.1f);

        fireBanger.SetActive(true);

        //备注：记录烟花发送   ↘↘↘↘
        if (flying == false && released == false)
        {
            //游戏管理器扣除，物件存在判断
            SoundManager.SpringFlyingPlay();
            // The counter and the loaded flag change only on the first real release, so a second
            // click-and-release during flight does not use up another firework.
            GameObject.Find("GameController").GetComponent<GameController>().fireworksNum--;
            GameObject.Find("GameController").GetComponent<GameController>().hasBanger = false;
        }


        //Nian的状态调整
        if (GameObject.Find("Nian") != null)
        {
            // Nian skips its reload animation when one banger or fewer is left.
            GameObject.Find("Nian").GetComponent<Nian>().SetCharacterState("reload");
        }

    }

    void Fly()
    {
        flying = true;
        // Turning the joint off means that later releases cannot pull the firework back toward the
        // slingshot.
        SpringJoint.enabled = false;
    }

    //线条渲染器
    void Line()
    {
        //策划所需：飞行时，线条消失
        if (flying)
        {
            // The band positions are still updated below while the lines are hidden, so they
            // appear in the right place when they are shown again.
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

    void TimeRecord()
    {
        // A countdown of zero turns the fuse off, and this check also stops further counting once
        // the value reaches zero.
        if (countBackwards == 0)
            return;

        if (flying == true)
        {
            // The countdown drops by one each time more than one second of scaled time has built
            // up in flight. With countBackwards 3, it reaches 2 after about 1 s and 1 after about
            // 2 s, and the explosion is then scheduled.
            if (timeLoad > 1)
            {
                timeLoad = 0;
                countBackwards--;

                // Explode is set 0.1 s before Delete so that the blast and its effect are created
                // while the firework still exists.
                if (countBackwards == 1)
                {
                    Invoke("Explode", 0.9f); //爆炸延时
                    Invoke("Delete", 1f);//点燃后1秒银行销毁
                }
                    

            }
            else
            {
                timeLoad += Time.deltaTime;
            }
        }
    }

    public void Explode()
    {
        boomCollider.GetComponent<BoomCollider>().Boom();
        Instantiate(explode, transform.position, Quaternion.identity);

        SoundManager.Fireworks_ExplodePlay();
    }

    public void Delete()
    {
        // Spawns the next projectile only if this one was actually released, because OnMouseUp
        // clears hasBanger.
        if (GameObject.Find("GameController").GetComponent<GameController>().hasBanger == false)
        {
            GameObject.Find("GameController").GetComponent<GameController>().LoadBanger();
        }

        Destroy(this.gameObject);
    }


    public void SelfDestroy()
    {
        //没有引线时进行自毁
        if (GameObject.Find("GameController").GetComponent<GameController>().currentType != "Fireworks" && flying == false)
        {
            // Runs when the player picks another projectile type while this firework is still on
            // the slingshot: it leaves a smoke puff and removes itself, and the GameController
            // spawns the newly chosen type.
            Instantiate(boom, transform.position, Quaternion.identity);
            Destroy(this.gameObject);
        }
    }


    public void Skill()
    {
        //如果游戏暂停
        if (gameIsPaused) return;


        // This can fire only once per flight: skilling stays true until the object is destroyed.
        if (Input.GetMouseButtonDown(0) && flying && skilling == false)
        {
            fireLine.SetActive(false);
            fireBanger.SetActive(false);

            skilling = true;

            Vector3 v = new Vector3(0f, 0f, 0f);
            // Clearing the physics velocity means that from here on the movement comes only from
            // the Translate below.
            rg.velocity = v;                    //速度为0

            target = Camera.main.ScreenToWorldPoint(Input.mousePosition);   //计算鼠标点击处的座标
            target += new Vector3(0, 0, -Camera.main.transform.position.z); //取消它z轴上的变化
            direction = target - transform.position;//计算目标向量
            // angle_360 measures from the firework toward the target, and the 90 degree offset
            // turns that into the sprite's facing.
            angle = angle_360(transform.position, target) + 90; //计算图片初始角度,加了偏移

            SoundManager.Fireworks_FlyPlay();
        }

        if (skilling)
        {
            newPos = transform.position;
            // The heading is recomputed from the last two positions, so the sprite faces the way
            // it actually moved during the previous frame.
            angle = angle_360(oldPos, newPos) + 90;
            oldPos = newPos;

            transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, angle);

            // Moves at moveSpeed units per second in a fixed direction, set once at the click, and
            // spawns a smoke instance every frame while it does.
            transform.Translate(direction.normalized * Time.deltaTime * moveSpeed, Space.World);
            Instantiate(smoke, transform.position, Quaternion.identity);

        }
    }


    void OnTriggerEnter2D(Collider2D other)
    {
        // inTarget makes only the first contact in flight explode; contacts before launch are
        // ignored.
        if (inTarget == false && flying==true)
        {
            Explode();
            Invoke("Delete", 0.05f);

            inTarget = true;
        }

    }

    //计算从from向to的角度
    float angle_360(Vector3 from_, Vector3 to_)
    {
        // Returns the heading in degrees of the vector from to_ toward from_, in the range -180 to
        // 180. For from (0,0) to (0,1): x = 0, y = -1, acos(0) gives 90, and the negative y makes
        // it -90.
        float x = from_.x - to_.x;
        float y = from_.y - to_.y;
        float z = Mathf.Sqrt(Mathf.Pow(x, 2) + Mathf.Pow(y, 2));
        float jiaodu = Mathf.Acos(x / z);
        // This converts radians to degrees: 180 / (PI / r) equals r * 180 / PI.
        float angle = 180 / (Mathf.PI / jiaodu);
        if (y < 0)
        {
            angle = -angle;
        }
        else if ((y == 0) && (x < 0))
        {
            // Sets the straight-left case, x below zero with y zero, to 180 directly; acos(-1)
            // already gives the same value.
            angle = 180;
        }
        return angle;
    }

}

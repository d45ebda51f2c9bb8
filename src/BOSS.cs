/*
 * Tracks an enemy's health from its BasicData each frame and shows a fill-bar once it has taken
 * damage. At zero health it spawns explosion and score effects, destroys itself and adds its score
 * to the GameController once.
 */
using Spine.Unity;
using Spine;
using UnityEngine;
using UnityEngine.UI;

public class BOSS : MonoBehaviour
{
    //【基础属性】
    [Header("【基础属性】")]
    int HP;
    int MAX_HP;
    public int score;

    private bool alreadySend;
    //【血条显示】
    [Header("【血条显示】")]
    public GameObject bloodline_Object;
    public Image HP_Img;

    //特效组件
    [Header("特效组件")]
    public GameObject boomEffect;
    public GameObject scoreEffect;
    //初始化
    void Start()
    {
        HP = GetComponent<BasicData>().HP;
        // MAX_HP is fixed at the starting HP, so with 120 at start and 30 later the bar fills to
        // 30/120 = 0.25.
        MAX_HP = HP;
        bloodline_Object.SetActive(false);
    }

    //专门处理血量的机制
    void Update()
    {
        HP = GetComponent<BasicData>().HP;
        BloodlineShow();
        StateCheck();
    }

    //扣血之后血条显示
    public void BloodlineShow()
    {
        if (MAX_HP > HP)
        {
            bloodline_Object.SetActive(true);
            float HP_Presantage = (float)HP / (float)MAX_HP;
            HP_Img.fillAmount = HP_Presantage;
        }
    }

    //状态监测+销毁效果
    public void StateCheck()
    {
        if (HP <= 0)
        {
            Instantiate(boomEffect, this.transform.position, Quaternion.identity);
            Destroy(Instantiate(scoreEffect, this.transform.position+new Vector3(0f, 0f, 0f), Quaternion.identity), 1f);//创造得分特效后1s销毁
            // Destroy takes effect at the end of the frame, so the score call below still runs
            // this frame; alreadySend keeps the score from being added twice.
            Destroy(gameObject);

            if (!alreadySend)
            {
                GameObject.Find("GameController").GetComponent<GameController>().ScoreAdd(score);
                alreadySend = true;
            }
        }
    }
}

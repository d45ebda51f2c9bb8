/*
 * Shows damage on a destructible sprite prop. Each frame it copies HP from BasicData and swaps
 * between four sprites by HP thirds. At zero HP it spawns effects, destroys itself and reports its
 * score to the GameController once.
 */
using UnityEngine;

public class Item : MonoBehaviour
{
    [Header("基础属性")]
    int HP;
    int HP_StateA;
    int HP_StateB;
    int HP_StateC;

    SpriteRenderer render;
    public int score;
    bool alreadySend=false;

    [Header("不同状态贴图")]
    public Sprite stateA;
    public Sprite stateB;
    public Sprite stateC;
    public Sprite stateD;

    [Header("特效组件")]
    public GameObject boomEffect;
    public GameObject scoreEffect;

    // Start is called before the first frame update
    void Start()
    {
        render = GetComponent<SpriteRenderer>();
        render.sprite = stateA;

        HP= GetComponent<BasicData>().HP;
        HP_StateA = HP;
        // With starting HP 10: B = 6 and C = 3. HP 7 shows stateB, 4 shows stateC, 1 shows stateD,
        // and 0 destroys the prop.
        HP_StateB = (int)(HP * 0.66f);
        HP_StateC = (int)(HP * 0.33f);

    }

    // Update is called once per frame
    void Update()
    {
        HP = GetComponent<BasicData>().HP;
        StateChange();
    }



    public void StateChange()
    {
        if(HP < HP_StateA)
        {
            // Until the first damage, HP equals HP_StateA and the stateA sprite set in Start
            // stays.
            if (HP > 0 && HP >= HP_StateB)
            {
                render.sprite = stateB;
            }
            else if (HP > 0 && HP >= HP_StateC)
            {
                render.sprite = stateC;
            }
            else if (HP <= 0)
            {

                Instantiate(boomEffect, transform.position, Quaternion.identity);
                GameObject ss = Instantiate(scoreEffect, transform.position+new Vector3(0,0,0), Quaternion.identity);
                Destroy(ss, 1f);
                // The object is removed at the end of the frame, so the score is still sent just
                // after this.
                Destroy(this.gameObject);

                //发送消息，增加分数
                if (alreadySend == false)
                {
                    GameObject.Find("GameController").GetComponent<GameController>().ScoreAdd(score);
                    alreadySend = true;
                }
            }
            else
            {
                // Reached when HP is positive but below the one-third threshold.
                render.sprite = stateD;
            }
        }
        

    }


}

/*
 * Runs an enemy whose damage shows as Spine animations. Each frame it copies HP from BasicData and
 * shows a health bar once HP falls below the starting value. It picks one of three hurt animations
 * by HP thirds. At zero HP it spawns effects, destroys itself and reports its score to the
 * GameController once.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class HurtableEnemy : MonoBehaviour
{
    [Header("【Spine动画模块】")]
    public SkeletonAnimation skeletonAnimation;
    public string currentState;
    public string previousState;
    public string currentAnimation;

    public AnimationReferenceAsset sit;
    public AnimationReferenceAsset sit_Hurt01;
    public AnimationReferenceAsset sit_Hurt02;
    public AnimationReferenceAsset sit_Hurt03;

    [Header("【基础属性】")]
    int HP;                 //当前血量
    int HP_StateA;
    int HP_StateB;
    int HP_StateC;

    public int score;       //传递分数
    bool alreadySend = false;

    [Header("【血条显示】")]
    public GameObject bloodline_Object;
    public Image HP_Img;

    [Header("特效组件")]
    public GameObject boomEffect;
    public GameObject scoreEffect;

    // Start is called before the first frame update
    void Start()
    {
        HP = GetComponent<BasicData>().HP;
        HP_StateA = HP;
        // Thresholds are fixed from the starting HP. For HP 100: B = 66 and C = 33, so HP 70 plays
        // Hurt01, 50 plays Hurt02, 20 plays Hurt03 and 0 destroys the enemy.
        HP_StateB = (int)(HP * 0.66f);
        HP_StateC = (int)(HP * 0.33f);

        //设置血条关闭
        bloodline_Object.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        HP = GetComponent<BasicData>().HP;
        BloodlineShow();
        StateChange();
    }

    //血条显示
    public void BloodlineShow()
    {
        if (HP_StateA > HP)
        {
            bloodline_Object.SetActive(true);
            // The fill is the share of starting HP left, so 30 of 100 shows 0.3.
            HP_Img.fillAmount=(float)HP/(float)HP_StateA;
        }
    }

    public void StateChange()
    {
        if(HP<HP_StateA)
        {
            if(HP > 0 && HP >= HP_StateB)
            {
                SetCharacterState("sit_Hurt01");
            }
            else if(HP > 0 && HP >= HP_StateC)
            {
                SetCharacterState("sit_Hurt02");
            }
            else if (HP <= 0)
            {

                Instantiate(boomEffect, transform.position, Quaternion.identity);
                GameObject ss = Instantiate(scoreEffect, transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
                Destroy(ss, 1f);
                // Destroy takes effect after the current frame, so the score report below still
                // runs.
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
                // This branch is reached when HP is above zero but below the one-third threshold.
                SetCharacterState("sit_Hurt03");
            }

        }
    }



    //动画状态调整
    public void SetCharacterState(string state)
    {
        switch (state)
        {
            case "sit":
                SetAnimation(sit, true, 1f);
                break;

            case "sit_Hurt01":
                SetAnimation(sit_Hurt01, true, 1f);
                break;

            case "sit_Hurt02":
                SetAnimation(sit_Hurt02, true, 1f);
                break;

            case "sit_Hurt03":
                SetAnimation(sit_Hurt03, true, 1f);
                break;

            default:
                SetAnimation(sit, true, 1);
                break;
        }


        // previousState and currentState are updated even for unknown names, which fall back to
        // the sit animation.
        previousState = currentState;
        currentState = state;
    }

    //设置动画
    public void SetAnimation(AnimationReferenceAsset animation, bool loop, float timeScale)
    {
        // StateChange asks for the same state every frame, and this check keeps the animation from
        // restarting each time.
        if (animation.name.Equals(currentAnimation))
        {
            return;
        }

        if (currentState == "XXX")
        {
            skeletonAnimation.state.ClearTracks();
        }

        Spine.TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, animation, loop);

        trackEntry.TimeScale = timeScale;
        // A new Complete handler is attached for every animation change; the handler does nothing.
        trackEntry.Complete += AnimationEntry_Complete;

        currentAnimation = animation.name;
    }


    void AnimationEntry_Complete(Spine.TrackEntry trackEntry)
    {
    }


}

/*
 * Runs the Nian character, which sits beside the slingshot and counts as a hittable target. Each
 * frame it copies HP from BasicData and the banger count from the GameController. At zero HP it
 * spawns effects, destroys itself and reports its score once. Fireworks calls
 * SetCharacterState("reload") on release, and each completed animation returns it to the looping
 * sit animation.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class Nian : MonoBehaviour
{
    [Header("【Spine动画模块】")]
    public SkeletonAnimation skeletonAnimation;
    public string currentState;
    public string previousState;
    public string currentAnimation;

    public AnimationReferenceAsset reload;      //基本状态_reload
    public AnimationReferenceAsset sit;         //基本状态_sit_00
    public AnimationReferenceAsset sit_CarryBanger;//基础状态_sit_CarryBanger

    [Header("【基础属性】")]
    public int HP;              //当前血量
    public int bangerNum;       //爆竹数量
    public int score;           //得分
    bool alreadySend = false;   //数据传送

    [Header("特效组件")]
    public GameObject boomEffect;
    public GameObject scoreEffect;

    // Start is called before the first frame update
    void Start()
    {
        // bangerNum is still 0 before the first Update, so the reload animation is skipped and the
        // state is not recorded.
        SetCharacterState("reload");
    }

    // Update is called once per frame
    void Update()
    {
        HP = GetComponent<BasicData>().HP;
        // This copy is what decides whether the reload animation can play.
        bangerNum = GameObject.Find("GameController").GetComponent<GameController>().bangerNum;

        // The death check runs only here in Update, so HP changes take effect on the next frame.
        if (HP <= 0)
        {
            Instantiate(boomEffect, transform.position, Quaternion.identity);
            GameObject ss = Instantiate(scoreEffect, transform.position + new Vector3(0, 0.5f, 0), Quaternion.identity);
            Destroy(ss, 1f);
            // The score report below still runs, because Destroy removes the object only after the
            // current frame.
            Destroy(this.gameObject);

            //发送消息，增加分数
            if (alreadySend == false)
            {
                GameObject.Find("GameController").GetComponent<GameController>().ScoreAdd(score);
                alreadySend = true;
            }
        }
    }



    //动画状态调整
    public void SetCharacterState(string state)
    {
        switch (state)
        {
            case "reload":
                // With one banger or fewer left there is nothing more to reload, so the method
                // returns without changing the animation or the recorded state.
                if (bangerNum <= 1)
                {
                    return;
                }
                SetAnimation(reload, false, 1f);
                break;

            case "sit":
                SetAnimation(sit, true, 1);
                break;

            case "sit_CarryBanger":
                SetAnimation(sit_CarryBanger, true, 1);
                break;

            default:
                break;
        }


        // Names that do not match any case still update these fields but leave the animation
        // unchanged.
        previousState = currentState;
        currentState = state;
    }

    //设置动画
    public void SetAnimation(AnimationReferenceAsset animation, bool loop, float timeScale)
    {
        if (currentState == "XXX")
        {
            skeletonAnimation.state.ClearTracks();
        }

        Spine.TrackEntry trackEntry = skeletonAnimation.state.SetAnimation(0, animation, loop);

        trackEntry.TimeScale = timeScale;
        // Every animation change adds a handler, so each completion, of reload or of a sit loop,
        // calls SetCharacterState("sit").
        trackEntry.Complete += AnimationEntry_Complete;

        currentAnimation = animation.name;
    }


    void AnimationEntry_Complete(Spine.TrackEntry trackEntry)
    {
        // This is what returns Nian to the looping sit animation after the one-shot reload.
        SetCharacterState("sit");

    }


}

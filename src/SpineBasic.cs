/*
 * Drives a Spine skeleton's looping animation on track 0 from a state string and listens for Spine
 * events. SetCharacterState maps the string to one of three animation assets, and SetAnimation
 * plays that asset unless it is already the current animation. Both methods record names in public
 * fields that later calls compare against. Start subscribes HandleEvent to the animation state's
 * event callback.
 */
using UnityEngine;

using Spine;
using Spine.Unity;
using AnimationState = Spine.AnimationState;

[RequireComponent(typeof(SkeletonAnimation))]
public class SpineBasic : MonoBehaviour
{
    [Header("【Spine动画模块】")]
    public SkeletonAnimation skeletonAnimation;
    public string currentState;
    public string previousState;
    public string currentAnimation;
    public AnimationReferenceAsset anim01;
    public AnimationReferenceAsset anim02;
    public AnimationReferenceAsset anim03;
    [SpineEvent]
    public string event_aaa = "aaa";
    [SpineEvent]
    public string event_bbb = "bbb";
    [SpineEvent]
    public string event_ccc = "ccc";


    void Start()
    {
        skeletonAnimation.AnimationState.Event += HandleEvent;
    }


    // Update is called once per frame
    void Update()
    {
        
    }



    /// <summary>
    /// 切换动画方法
    /// </summary>
    public void SetCharacterState(string state)
    {
        // Any string other than anim01 or anim02 selects anim03, so an unknown state does not
        // leave the call without an animation to request.
        switch (state)
        {
            case "anim01":
                SetAnimation(anim01, true, 1f);
                break;
            case "anim02":
                SetAnimation(anim02, true, 1f);
                break;
            default:
                SetAnimation(anim03, true, 1f);
                break;
        }

        // These fields update even when SetAnimation returned early because that animation was
        // already current.
        previousState = currentState;
        currentState = state;
    }



    /// <summary>
    /// 播放动画核心设定
    /// </summary>
    /// <param name="animation"></param> 
    /// <param name="loop"></param> 
    /// <param name="timeScale"></param> 
    public void SetAnimation(AnimationReferenceAsset animation, bool loop, float timeScale)
    {
        // 如果动画已经播放过，则不重复播放
        if (animation.name.Equals(currentAnimation)){
            return; 
        }
        // When called from SetCharacterState, currentState still holds the previous state here.
        // The tracks are cleared only if that old state equals the literal XXX.
        if (currentState == "XXX"){
            skeletonAnimation.state.ClearTracks();
        }

        // Setting track 0 replaces whatever is playing on that track. The returned entry carries
        // the speed and the completion handler for this play only.
        var animationEntry = skeletonAnimation.state.SetAnimation(0, animation, loop);
        animationEntry.TimeScale = timeScale;
        animationEntry.Complete += AnimationEntry_Complete;

        currentAnimation = animation.name;
    }



    /// <summary>
    /// 动画切换
    /// </summary>
    private void AnimationEntry_Complete(TrackEntry trackEntry)
    {
    }

    /// <summary>
    /// 事件触发回调
    /// </summary>
    void HandleEvent(TrackEntry trackEntry, Spine.Event e)
    {
        if (e.Data.Name == event_aaa){
            
        }
    }
}

/*
 * Plays one-shot sound effects through a single AudioSource held in static fields, so any script
 * can call the static Play methods without a reference to this component. Start fetches the
 * AudioSource on the same GameObject and loads each clip by name from a Resources folder. The Play
 * methods therefore depend on Start having run first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start and null until a SoundManager instance has started. A second started
    /// instance would overwrite it, along with every clip field.
    /// </summary>
    public static AudioSource audioSrc;

    public static AudioClip button;
    public static AudioClip spring;
    public static AudioClip springFlying;
    public static AudioClip breaking;
    public static AudioClip boom;
    public static AudioClip explode;
    public static AudioClip fireworks_Fly;
    public static AudioClip fireworks_Explode;


    void Start()
    {
        audioSrc = GetComponent<AudioSource>();
    	// 音效文本链接
        button = Resources.Load<AudioClip>("Button");
        spring = Resources.Load<AudioClip>("Spring");
        springFlying = Resources.Load<AudioClip>("SpringFlying");
        breaking = Resources.Load<AudioClip>("Break");
        boom = Resources.Load<AudioClip>("Boom");
        explode = Resources.Load<AudioClip>("Explode");
        fireworks_Fly = Resources.Load<AudioClip>("Fireworks_Fly");
        fireworks_Explode = Resources.Load<AudioClip>("Fireworks_Explode");
    }


    /// <summary>
    /// 按钮点击音效
    /// </summary>
    public static void ButtonPlay()
    {
        // PlayOneShot with volume scale 1 lets clips overlap on the one source instead of cutting
        // off a clip that is already playing.
        audioSrc.PlayOneShot(button, 1);
    }

    /// <summary>
    /// 弹跳装置
    /// </summary>
    public static void SpringPlay()
    {
        audioSrc.PlayOneShot(spring, 1);
    }
    public static void SpringFlyingPlay()
    {
        audioSrc.PlayOneShot(springFlying, 1);
    }

    /// <summary>
    /// 破损音效
    /// </summary>
    public static void BreakingPlay()
    {
        audioSrc.PlayOneShot(breaking, 1);
    }

    /// <summary>
    /// 爆炸
    /// </summary>
    public static void BoomPlay()
    {
        audioSrc.PlayOneShot(boom, 1);
    }

    /// <summary>
    /// 爆裂
    /// </summary>
    public static void ExplodePlay()
    {
        audioSrc.PlayOneShot(explode, 1);
    }

    /// <summary>
    /// 烟花飞行中
    /// </summary>
    public static void Fireworks_FlyPlay()
    {
        audioSrc.PlayOneShot(fireworks_Fly, 1);
    }
    public static void Fireworks_ExplodePlay()
    {
        audioSrc.PlayOneShot(fireworks_Explode, 1);
    }
}

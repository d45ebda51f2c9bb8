/*
 * Holds an object's health and applies damage from hard collisions and explosions, plus the push
 * from a blast wave.
 */
using UnityEngine;

public class BasicData : MonoBehaviour
{
    [Header("基础参数")]
    public string Name;
    public int HP;//血量
    public int lessCrashDamage;//小于此种伤害不会影响血量
    public bool boomWaveTake = true;//是否能承受爆炸波的冲击

    Rigidbody2D thisRigibody;

    // Start is called before the first frame update
    void Start()
    {
        thisRigibody = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Damage is the relative collision speed truncated to an int: 7.8 gives 7, which hurts
        // only if above lessCrashDamage, so a threshold of 7 ignores it.
        int damage = (int)collision.relativeVelocity.magnitude;
        if (damage > lessCrashDamage)
        {
            SoundManager.BreakingPlay();
            TakeDamage(damage);
        }
    }

    //减血函数
    public void TakeDamage(int damage)
    {
        HP -= damage;
        if (HP < 0)
            HP = 0;
    }

    //炸弹的爆炸波
    public void BoomWave(Vector3 pos,float wav)
    {
        if (!boomWaveTake)
            return;
        Vector3 offset = transform.position - pos;
        Vector3 dire = offset.normalized;
        // Replaces the current velocity with one pointing away from the blast centre at speed wav.
        thisRigibody.velocity = dire * wav;
    }
}

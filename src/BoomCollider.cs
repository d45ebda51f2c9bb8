/*
 * Turns a disabled circle collider into a timed blast zone. Boom enables it for endTime seconds,
 * and anything with one of five tags that enters it takes boomDamage and is pushed away at boomWav
 * speed through its BasicData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoomCollider : MonoBehaviour
{
    public int boomDamage;//爆炸接触伤害

    CircleCollider2D boomCollider;

    public float endTime;//爆炸波存在时长
    public float boomWav;//爆炸波强度

    // Start is called before the first frame update
    void Start()
    {
        boomCollider = GetComponent<CircleCollider2D>();
        boomCollider.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //启动炸弹碰撞体
    public void Boom()
    {
        boomCollider.enabled = true;
        // The coroutine switches the collider back off after endTime, so a Boom hits only objects
        // that enter during that window.
        StartCoroutine(disableHitBox());
    }

    //爆炸波存在时长结束后引爆碰撞体失效
    IEnumerator disableHitBox()
    {
        yield return new WaitForSeconds(endTime);
        boomCollider.enabled = false;
    }

    //碰撞产生的跟原爆炸碰撞体产生的效果
    private void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.CompareTag("Item") || other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy")||other.gameObject.CompareTag("summoned")|| other.gameObject.CompareTag("Banger"))
        {
            other.GetComponent<BasicData>().TakeDamage(boomDamage);//道具或玩家接触到爆炸之后自身扣血
            other.GetComponent<BasicData>().BoomWave(transform.position,boomWav);
        }
    }
}

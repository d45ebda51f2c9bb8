using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prop that explodes like a bomb once its BasicData HP reaches 0.
/// </summary>
public class Banger_Item : MonoBehaviour
{
    //【基础属性】
    [Header("【基础属性】")]
    int HP;

    private bool alreadySend;

    //特效组件
    [Header("特效组件")]
    public GameObject boomCollider;
    public GameObject boomEffect;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        HP = GetComponent<BasicData>().HP;
        StateCheck();
    }

    //状态监测+销毁效果
    public void StateCheck()
    {
        if (HP <= 0)//爆掉之后类似于炸弹引爆的特效
        {
            Explode();
        }
    }

    public void Explode()//有关爆炸的代码
    {
        // Update keeps calling this until the object is gone, so the flag limits it to one blast.
        if (!alreadySend)//判断是否已经发过爆炸代码了
        {
            boomCollider.GetComponent<BoomCollider>().Boom();
            Instantiate(boomEffect, this.transform.position, Quaternion.identity);
            SoundManager.BoomPlay();
            alreadySend = true;
            Invoke("Delete", 0.05f);
        }
    }

    public void Delete()
    {
        Destroy(gameObject);
    }
}

/*
 * Keeps the last awoken instance in a static field; at Start only the first listed bird gets its
 * Bird script and SpringJoint2D enabled and the rest are disabled, and NextBird enables whichever
 * bird is then first.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager _instance;

    [Header("【小鸟列表】")]
    public List<Bird> birds;            //按发射顺序排列的小鸟

    private void Awake()
    {
        _instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        //只有第一只小鸟可以发射，其余等待
        for (int i = 0; i < birds.Count; i++)
        {
            SetBirdLive(birds[i], i == 0);
        }
    }

    //切换到下一只小鸟
    public void NextBird()
    {
        if (birds.Count > 0)
        {
            SetBirdLive(birds[0], true);
        }
    }

    //开启/关闭小鸟的脚本与弹簧
    void SetBirdLive(Bird bird, bool live)
    {
        bird.enabled = live;
        bird.GetComponent<SpringJoint2D>().enabled = live;
    }
}

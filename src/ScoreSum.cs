using UnityEngine;
using UnityEngine.UI;

public class ScoreSum : MonoBehaviour
{
    public int score;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        score = GameObject.Find("GameController").GetComponent<GameController>().score;
        GetComponent<Text>().text = "分数："+score.ToString();
    }
}

/*
 * Sets up one level-select button from saved data. It builds the LevelNN names for this level and
 * the one before it, and reads both best scores from PlayerPrefs. It shows the playable button
 * only if the previous level has a nonzero saved score, and otherwise shows the lock. The button
 * loads the scene with the same name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelButton_Controller : MonoBehaviour
{
    [Header("对应关卡序号")]
    public int level;
    string levelName;
    string last_LevelName;
    int score;
    int last_Score;

    [Header("组件链接")]
    public GameObject Button_Level;
    public GameObject Button_Lock;
    public Text scoreText;

    // Start is called before the first frame update
    void Start()
    {
        levelName = IntToString(level);

        int lastLevel = level - 1;
        // For level 1 this reads the key Level00.
        last_LevelName = IntToString(lastLevel);

        score = PlayerPrefs.GetInt(levelName , 0);
        // A missing key returns the given default of 0, which keeps the level locked.
        last_Score = PlayerPrefs.GetInt(last_LevelName, 0);

        ScoreCheck();
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    //将int型关卡编号转成字符串格式
    public string IntToString(int levelNum)
    {
        if (levelNum < 10)
        {
            return "Level0" + levelNum.ToString();
        }
        else
        {
            return "Level" + levelNum.ToString();
        }

    }

    //加载菜单
    public void LoadLevel()
    {
        SoundManager.ButtonPlay();

        SceneManager.LoadScene(levelName);
    }

    //分数判断显示关卡
    public void ScoreCheck()
    {
        // Any saved score above zero for the previous level unlocks this one, because
        // GameController saves only positive scores that beat the stored best.
        if (last_Score == 0)
        {
            Button_Level.SetActive(false);
            Button_Lock.SetActive(true);
        }
        else
        {
            Button_Level.SetActive(true);
            Button_Lock.SetActive(false);
        }


        // Shows this level's stored best, or 0 if it has never been won.
        scoreText.text = "分数：" + score.ToString();
    }
}

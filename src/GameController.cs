/*
 * Holds the state of one level and the main game loop. It counts the three projectile types, keeps
 * the current type, and spawns the next projectile at createPos. It tracks the score with a
 * count-up display, switches build mode and pause through timeScale, and checks each frame for win
 * or loss after a 3 second delay. Best scores are stored in PlayerPrefs under the LevelNN scene
 * name. Other scripts find this object by the name GameController and read or change its public
 * fields directly.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    [Header("【游戏帧率与帧率情况】")]
    public int gameFrame = 60;
    /// <summary>
    /// Delay in seconds before a possible win or loss is checked again, so that short gaps, such as
    /// the moment between one projectile being destroyed and the next being spawned, do not end the
    /// level.
    /// </summary>
    float endingStateCheckTime = 3;
    public bool gameIsPaused;
    public bool createModel;
    bool wasCreateModel;                //上一帧是否为建模模式

    [Header("【关卡信息】")]
    public int levelNum;                //当前关数
    string levelName;                   //与场景名一致的关数名
    public Text levelText;              //屏幕左侧文字的关数
    string NextLevelName;               //下一关场景名
    /// <summary>
    /// When this is false, the next-level name equals the current one, so LoadNextScene reloads
    /// this level.
    /// </summary>
    public bool hasNextLevel = true;   //注意是否设置下一关
    public bool levelFinish;            //当前关卡是否完成
    public bool isCreateScence;         //测试场景？
    public string createScenceName;     //实验场景名

    [Header("【游戏数据】")]
    public int score;               //得分
    /// <summary>
    /// The displayed score, which moves toward score by 10 each frame in ScoreChangeAnimation.
    /// </summary>
    int score_Current;             //计分动画数值
    public Text scoreText;          //得分文本框
    public GameObject createPos;    //生成位置
    bool winMark=false;             //计分状态

    [Header("【当前爆竹种类】")]
    public string currentType;      // banger,fireworks,c4
    /// <summary>
    /// Set to true by a spawned firework and false on its first release; Delete uses it to decide
    /// whether to call LoadBanger.
    /// </summary>
    public bool hasBanger;          //是否成功发射，触发下一爆竹生成

    [Header("【爆竹组件】")]
    public GameObject Banger;
    public Text bangerText;         //爆竹数量文本显示
    public int bangerNum;           //当前爆竹数量

    [Header("【烟花组件】")]
    public GameObject Fireworks;
    public Text fireworksText;     //烟花数量文本显示
    public int fireworksNum;       //当前烟花数量

    [Header("【C4组件】")]
    public GameObject C4;
    public Text c4Text;         //C4数量文本
    public int c4Num;           //当前C4数量

    [Header("【UI链接】")]
    public GameObject Background_Black; //背景
    public GameObject TalkingBox;
    public GameObject YouWin;
    public GameObject YouLose;
    public GameObject GamePause;

    [Header("【UI链接_补充】")]
    public GameObject UI_Banger;
    public GameObject UI_Fireworks;
    public GameObject UI_C4;
    public GameObject UI_Level;
    public GameObject UI_Score;
    public GameObject MainButton;
    






    // Start is called before the first frame update
    void Start()
    {
        // Spawns the first projectile; if the current type has none left, BangerStateChange picks
        // another type first.
        LoadBanger();
        // Starting the display at the real score keeps the count-up animation from running at
        // load.
        score_Current = score;


        if (isCreateScence==false)
        {
            levelText.text = "第" + levelNum.ToString() + "关";
            //转成字符串格式，用于生成下一场景的名称
            levelName = IntToString(levelNum);
            if (hasNextLevel)
            {
                // IntToString pads to two digits, so level 9 gives Level09 and level 10 gives
                // Level10 as the next scene.
                NextLevelName = IntToString(levelNum + 1);
            }
            else
            {
                NextLevelName = IntToString(levelNum);
            }
            
        }
        else
        {
            levelName = createScenceName;
            NextLevelName = createScenceName;
        }
        


        // In build mode the scene starts paused, because ModelChange sets gameIsPaused every
        // frame.
        if (createModel == false)
        {
            //初始化游戏
            Time.timeScale = 1;
            gameIsPaused = false;
        }

        Background_Black.SetActive(false);          //初始化黑幕关闭
        TalkingBox.SetActive(false);                //初始化对话框关闭

    }


    /// <summary>
    /// The frame rate is set in Awake, before any Start runs.
    /// </summary>
    private void Awake()
    {
        //帧率初始化
        Application.targetFrameRate = gameFrame;


    }

    // Update is called once per frame
    void Update()
    {
        //爆竹数量文本实时更新
        bangerText.text = "x"+bangerNum.ToString();
        // Labels are rebuilt every frame from the counters, so any script that changes a count is
        // shown at once.
        c4Text.text = "x" + c4Num.ToString();
        fireworksText.text = "x" + fireworksNum.ToString();

        //当前分数实时更新
        scoreText.text = "分数：" + score_Current.ToString();
        ScoreChangeAnimation();

        StateCheck();

        GamePauseState();

        ModelChange();

    }


    //建模模式下UI开关  //callback开关
    public void ModelChange()
    {

        // While build mode is on, gameIsPaused is forced on every frame, and GamePauseState then
        // holds timeScale at 0.
        if (createModel)    //如果进入建模状态
        {
            UI_Banger.SetActive(false);
            UI_Fireworks.SetActive(false);
            UI_C4.SetActive(false);
            UI_Score.SetActive(false);
            MainButton.SetActive(false);
            gameIsPaused = true;

        }
        else
        {
            // A projectile panel is shown again only when its count is not zero.
            if(bangerNum != 0)
            {
                UI_Banger.SetActive(true);
            }
            

            if(fireworksNum != 0)
            {
                UI_Fireworks.SetActive(true);
            }

            if (c4Num != 0)
            {
                UI_C4.SetActive(true);
            }

            UI_Score.SetActive(true);
            MainButton.SetActive(true);
            //离开建模模式时才取消暂停，游戏中的暂停保持不变
            if (wasCreateModel)
            {
                gameIsPaused = false;
            }

        }
        // Keeps the previous frame's mode so that the unpause above happens only on the frame that
        // build mode is left.
        wasCreateModel = createModel;

    }

    //建模模式Callback
    public void Button_ModelChange()
    {
        createModel = !createModel;

        SoundManager.ButtonPlay();
    }




    //将int型关卡编号转成字符串格式
    public string IntToString(int levelNum)
    {
        // Matches the scene naming: 3 gives Level03 and 12 gives Level12. The same naming is used
        // for PlayerPrefs keys and in LevelButton_Controller.
        if (levelNum < 10)
        {
            return "Level0" + levelNum.ToString();
        }
        else
        {
            return "Level" + levelNum.ToString();
        }

    }

    //游戏输赢判断
    public void StateCheck()
    {
        //胜利条件：击杀所有Nian      ##如果场景中没有残局目标Nian则跳过判断 ^_^

        //残局情况计算：（1）场景不存在Nian实体   Invoke方法
        if (GameObject.FindGameObjectWithTag("Enemy")==null)
        {
            // While no Enemy-tagged object exists, a new delayed call is queued every frame;
            // WinState_Next checks again when each one runs.
            Invoke("WinState_Next", endingStateCheckTime);
        }


        //失败条件：（2）爆竹，烟花，C4用光并且赛场上没有Banger对象时
        if (GameObject.FindGameObjectWithTag("Enemy") != null && bangerNum==0 && fireworksNum==0 
            && c4Num==0 && GameObject.FindGameObjectWithTag("Banger")==null)
        {
            // Loss means enemies remain, all three counters are zero and no Banger-tagged object
            // is left. The same test is repeated after the delay in LoseState_Next.
            Invoke("LoseState_Next", endingStateCheckTime);
        }

    }


    public void WinState_Next()
    {
        // Runs once for each frame queued by StateCheck, so the body must stay correct when it is
        // repeated.
        if(GameObject.FindGameObjectWithTag("Enemy")==null)
        {
            //启动胜利界面
            levelFinish = true;

            // winMark makes the leftover-ammo bonus count only once across these repeated calls.
            // For example, 2 bangers, 1 firework and 1 C4 give 2*500 + 500 + 1000 = 2500.
            if (winMark==false)
            {
                score = score + bangerNum * 500+fireworksNum*500+c4Num*1000;
                winMark = true;
            }

            Background_Black.SetActive(true);
            TalkingBox.SetActive(true);

            YouWin.SetActive(true);
            YouLose.SetActive(false);
            GamePause.SetActive(false);

            //自定义关卡的levelName即其布局存档名，不在此键下记录分数
            if (!isCreateScence && score>PlayerPrefs.GetInt(levelName))
            {
                // PlayerPrefs.GetInt returns 0 for a missing key, so the first win with any
                // positive score is saved.
                PlayerPrefs.SetInt(levelName, score);
            }
            

        }
    }

    public void LoseState_Next()
    {
        // Checking the condition again here means a projectile spawned or an enemy killed during
        // the delay cancels the loss.
        if (GameObject.FindGameObjectWithTag("Enemy") != null && bangerNum == 0 && fireworksNum == 0
    && c4Num == 0 && GameObject.FindGameObjectWithTag("Banger") == null)
        {
            //启动失败界面
            levelFinish = true;
            Background_Black.SetActive(true);
            TalkingBox.SetActive(true);

            YouWin.SetActive(false);
            YouLose.SetActive(true);            
            GamePause.SetActive(false);
        }
    }

    //暂停状态检测：gameIsPaused==true时，游戏暂停
    public void GamePauseState()
    {
        // Pause and Resume only change the flag and the overlay; the timeScale change happens here
        // on the next Update.
        if (gameIsPaused)
        {
            Pause_Game();
        }
        else
        {
            Resume_Game();
        }

        
    }

    //暂停调用：将gameIsPaused值改为true
    public void Pause()
    {

        // The pause panel is shown on top of the shared black background and dialog box, with the
        // win and lose panels hidden.
        gameIsPaused = true;
        Background_Black.SetActive(true);
        TalkingBox.SetActive(true);

        YouWin.SetActive(false);
        YouLose.SetActive(false);        
        GamePause.SetActive(true);

        SoundManager.ButtonPlay();

    }

    //暂停操作：时间尺度=0
    public void Pause_Game()
    {
        Time.timeScale = 0;


    }

    //取消暂停：将gameIsPaused值改为false
    public void Resume()
    {
        gameIsPaused = false;
        Background_Black.SetActive(false);
        TalkingBox.SetActive(false);

        SoundManager.ButtonPlay();

    }

    //取消暂停操作：时间尺度=1
    public void Resume_Game()
    {
        Time.timeScale = 1;
    }



    //重新加载
    public void Reload()
    {

        SoundManager.ButtonPlay();

        // levelName is the custom scene name in test scenes, so the reload works there as well.
        SceneManager.LoadScene(levelName);
    }

    //进入下一关卡
    public void LoadNextScene()
    {

        SoundManager.ButtonPlay();

        SceneManager.LoadScene(NextLevelName);
    }

    //进入主菜单
    public void MainMenu()
    {

        SoundManager.ButtonPlay();

        SceneManager.LoadScene("MainMenu");
    }

    //退出游戏
    public void Exit()
    {
        SoundManager.ButtonPlay();

        Application.Quit();
    }

    //逐渐增加的计分器
    public void ScoreChangeAnimation()
    {
        // Moves the display 10 points per frame, clamped so it never passes score. A 2500 point
        // gain takes 250 frames, about 4 seconds at 60 fps.
        if(score_Current < score)
        {
            score_Current = Mathf.Min(score_Current + 10, score);
        }

        if (score_Current > score)
        {
            score_Current = Mathf.Max(score_Current - 10, score);
        }
            
    }



    //分数增加值
    public void ScoreAdd(int addNum)
    {
        // Once the level is finished, kills no longer change the score; the win bonus is added to
        // score directly and is not affected.
        if (levelFinish)
            return;
        score = score + addNum;
    }



    //爆竹生成控制中心
    public void LoadBanger()
    {
        // Switches away from a type with nothing left before spawning, so a new projectile always
        // matches the current type.
        BangerStateChange();

        //如果当前是爆竹类型
        if (currentType == "Banger" && bangerNum > 0)
        {
            // If every counter is zero, none of these branches run and nothing is spawned.
            Instantiate(Banger, createPos.transform.position, Quaternion.identity);
        }

        //如果当前是烟花类型
        if (currentType == "Fireworks" && fireworksNum > 0)
        {
            Instantiate(Fireworks, createPos.transform.position, Quaternion.identity);
        }

        //如果当前是C4类型
        if (currentType == "C4" && c4Num > 0)
        {
            Instantiate(C4, createPos.transform.position, Quaternion.identity);
        }
    }

    //状态切换
    public void BangerStateChange()
    {

        //绿->蓝
        if (currentType == "Banger" && bangerNum <= 0)
        {
            // Each exhausted type falls back to a fixed order: Banger tries Fireworks then C4,
            // Fireworks tries Banger then C4, and C4 tries Banger then Fireworks. If none has
            // stock, the type stays as it is.
            if (fireworksNum > 0)
            {
                currentType = "Fireworks";
            }
            else if (c4Num > 0)
            {
                currentType = "C4";
            }
        }


        //蓝->橙
        if (currentType == "Fireworks" && fireworksNum <= 0)
        {
            if (bangerNum > 0)
            {
                currentType = "Banger";
            }
            else if (c4Num > 0)
            {
                currentType = "C4";
            }
        }

        //橙->绿
        if (currentType == "C4" && c4Num <= 0)
        {
            if (bangerNum > 0)
            {
                currentType = "Banger";
            }
            else if (fireworksNum > 0)
            {
                currentType = "Fireworks";
            }

        }
    }


    //选择Banger
    public void ChoiceBanger()
    {
        SoundManager.ButtonPlay();

        // Choosing the type already in use does nothing, which keeps a second projectile from
        // being spawned on top of the loaded one. A loaded firework on the pad removes itself
        // through its own SelfDestroy.
        if (bangerNum > 0 && currentType != "Banger")
        {
            currentType = "Banger";
            LoadBanger();
        }

    }

    public void ChoiceFireworks()
    {

        SoundManager.ButtonPlay();

        if (fireworksNum > 0 && currentType != "Fireworks")
        {
            currentType = "Fireworks";
            LoadBanger();
        }

    }

    public void ChoiceC4()
    {

        SoundManager.ButtonPlay();

        if (c4Num > 0 && currentType != "C4")
        {
            currentType = "C4";
            LoadBanger();
        }

    }
}

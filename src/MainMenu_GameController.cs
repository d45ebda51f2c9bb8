/*
 * Drives the main menu scene. On start it sets the frame rate, seeds the Level00 save key and
 * shows only the main menu panel. Its public button handlers each play a button sound, then switch
 * panels, open or close a reset confirmation, wipe and reseed saved data, or load another scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu_GameController : MonoBehaviour
{
    [Header("【游戏帧率与帧率情况】")]
    public int gameFrame = 60;

    [Header("【组件链接】")]
    public GameObject MainMenu;
    public GameObject LevelSelect;
    public GameObject BlackBackground;
    public GameObject ResetChoice;
    public GameObject CreateModel;

    /// <summary>
    /// Level00 is written as 999 on every start, so that key always has a value before any menu is
    /// used.
    /// </summary>
    void Start()
    {
        // 初始化数据
        PlayerPrefs.SetInt("Level00", 999);


        // ------------------- 游戏帧率与帧率情况设置
        Application.targetFrameRate = gameFrame;

        // Only the main menu panel starts visible. The reset overlay and its dark background stay
        // hidden until ResetStateChoice shows them.
        MainMenu.SetActive(true);
        LevelSelect.SetActive(false);
        CreateModel.SetActive(false);
        BlackBackground.SetActive(false);
        ResetChoice.SetActive(false);




    }

    // Update is called once per frame
    void Update()
    {

    }

    /// 具体的游戏按钮行为
    public void PlayGame()
    {
        SoundManager.ButtonPlay();
        MainMenu.SetActive(false);
        LevelSelect.SetActive(true);
        CreateModel.SetActive(false);
    }
    public void ToMainMenu()
    {
        SoundManager.ButtonPlay();
        MainMenu.SetActive(true);
        LevelSelect.SetActive(false);
        CreateModel.SetActive(false);
    }
    public void ToCreateMenu()
    {
        SoundManager.ButtonPlay();
        MainMenu.SetActive(false);
        LevelSelect.SetActive(false);
        CreateModel.SetActive(true);
    }
    public void Exit()
    {
        SoundManager.ButtonPlay();
        Application.Quit();
    }
    public void ResetStateChoice()
    {
        SoundManager.ButtonPlay();
        BlackBackground.SetActive(true);
        ResetChoice.SetActive(true);
    }
    public void ResetReturn()
    {
        SoundManager.ButtonPlay();
        BlackBackground.SetActive(false);
        ResetChoice.SetActive(false);
    }
    /// <summary>
    /// DeleteAll clears every saved key, so Level00 and the three CreateScence slots must be
    /// written again afterwards. Reloading MainMenu then restarts the scene with the reset data.
    /// </summary>
    public void DataReset()
    {
        SoundManager.ButtonPlay();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("Level00", 999);

        // The same default layout string goes into all three create-scene slots.
        string ResetStr = "<Banger=3,Fireworks=3,C4=2>name=Nian,x=-7.234,y=-3.283773,r=0,tag=Player;name=Xi,x=2.75,y=-3.253773,r=0,tag=Enemy;";
        PlayerPrefs.SetString("CreateScence01", ResetStr);
        PlayerPrefs.SetString("CreateScence02", ResetStr);
        PlayerPrefs.SetString("CreateScence03", ResetStr);
        SceneManager.LoadScene("MainMenu");
    }
    /// <summary>
    /// The scene load is requested before the sound plays, and the three handlers below use the
    /// same order.
    /// </summary>
    public void Enter_CreateMode()
    {
        SceneManager.LoadScene("CreateModel");
        SoundManager.ButtonPlay();
    }
    public void Enter_CreateScence01()
    {
        SceneManager.LoadScene("CreateScence01");
        SoundManager.ButtonPlay();
    }
    public void Enter_CreateScence02()
    {
        SceneManager.LoadScene("CreateScence02");
        SoundManager.ButtonPlay();
    }
    public void Enter_CreateScence03()
    {
        SceneManager.LoadScene("CreateScence03");
        SoundManager.ButtonPlay();
    }
}

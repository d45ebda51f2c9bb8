/*
 * Runs an in-game level editor: it spawns prefabs at a creation point, edits the selected object,
 * and writes or rebuilds the layout as a text string of three ammo counts plus one record per
 * object. SaveScence collects every object tagged Player, Enemy or Item and reads its BasicData
 * name, position, z rotation and tag. CreateScence parses the same format and instantiates the
 * matching prefab fields, so the two must change together. The GameController object holds the
 * shared state: its createModel flag, ammo counts and createScenceName are read and written here
 * through GameObject.Find. Each frame Update copies createModel, then ModelChange sets the editor
 * UI and ChoseObjectCheck adjusts the two tag buttons after it, while the TalkingBox methods show
 * one dialog panel at a time and the slot buttons store the text in PlayerPrefs for Start to load
 * when AutoCreate is set.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//场景对象存储
public class SaveAndLoad : MonoBehaviour
{
    [Header("【当前选择对象】")]
    public GameObject choseObject;            //当前选择对象

    [Header("【基础信息】")]
    public GameObject[] allPlayer;            //所有Player信息（在ScenceSearch函数中赋值）

    public GameObject[] allEnemy;         //所有Enemy信息（在ScenceSearch函数中赋值）

    public GameObject[] allItem;          //所有Item信息（在ScenceSearch函数中赋值）

    /// <summary>
    /// Chooses between the editor layout and the real-time layout in ModelChange. It also gates the
    /// enemy tag buttons in ChoseObjectCheck and the confirmation dialog in
    /// TalkingBox_Confirm_ModelChange.
    /// </summary>
    private bool createModel;                 //是否为场景创建模式（用于场景加载时的动态隐藏）

    [Header("【场景生成语句】")]
    public Transform createPoint;             //物品预制体生成点

    /// <summary>
    /// Holds the last text given to CreateScence, taken from PlayerPrefs in Start or from the input
    /// box in Button_LoadScence.
    /// </summary>
    public string createString;               //布置场景的加载语句（eg：<Banger=A,Fireworks=B,C4=C>name=A,x=A,y=A,r=A;name=E,r=E,y=E,r=E;）（实例物体均有name,x,y,r,tag信息）
                                              //属性信息中最后没有“；”标志前一个属性信息的读取结束，split分割都为“；”，则数组最后会存在一个空数组。

    public string saveString;                 //需要保存的场景布置语句（用于保存再加载）（取代原先的createString）

    /// <summary>
    /// Each prefab below is instantiated by its Create_ method and by a case label in CreateScence.
    /// The labels are compared with the saved name text, so a spawned object's BasicData name must
    /// equal one of them for the object to be rebuilt on load.
    /// </summary>
    [Header("【预制体对象】")]
    public GameObject Nian;                   //敌人预制体对象（Nian）

    public GameObject Xi;                     //敌人预制体对象（Xi）

    public GameObject DuskDragon;             //敌人预制体对象（DuskDragon）

    public GameObject BigMouth;               //敌人预制体对象（BigMouth）
    
    public GameObject BOSS;                   //敌人预制体对象（BOSS）

    public GameObject Stone_BigBall;          //文物组件预制体对象（Stone_BigBall）

    public GameObject Stone_Box;              //文物组件预制体对象（Stone_Box）

    public GameObject Stone_Rectangle_Long;   //文物组件预制体对象（Stone_Rectangle_Long）

    public GameObject Stone_Rectangle_Middle; //文物组件预制体对象（Stone_Rectangle_Middle）

    public GameObject Stone_Rectangle_Short;  //文物组件预制体对象（Stone_Rectangle_Short）

    public GameObject Stone_Square;           //文物组件预制体对象（Stone_Square）

    public GameObject Stone_TriangleA;          //文物组件预制体对象（Stone_Triangle）

    public GameObject Stone_TriangleB;

    public GameObject Wood_Ball;              //艺术品组件预制体对象（Wood_Ball）

    public GameObject Wood_BigBall;           //艺术品组件预制体对象（Wood_BigBall）

    public GameObject Wood_Box;               //艺术品组件预制体对象（Wood_Box）

    public GameObject Wood_Rectangle_Long;    //艺术品组件预制体对象（长方形 长）

    public GameObject Wood_Rectangle_Middle;  //艺术品组件预制体对象（Wood_Rectangle_Middle）

    public GameObject Wood_Rectangle_Short;   //艺术品组件预制体对象（Wood_Rectangle_Short）

    public GameObject Wood_Square;            //艺术品组件预制体对象（Wood_Square）

    public GameObject Wood_TriangleA;         //艺术品组件预制体对象（Wood_Triangle）

    public GameObject Wood_TriangleB;

    public GameObject Banger_Item = null;     //补给箱预制体对象

    [Header("【UI链接】")]
    public GameObject Joystick;               //虚拟摇杆

    public GameObject Text_CreateModel;         //创建模式提示文本

    public GameObject Text_RealTimeModel;       //实时模式

    public GameObject SelectionBox;           //选择框

    public GameObject CreatePoint;            //创建点

    public GameObject Button_MainMenu;        //主菜单按钮

    public GameObject Button_Flip;            //翻转按钮

    public GameObject Button_Rotate;          //旋转按钮

    public GameObject Button_Reset;           //重置按钮

    public GameObject Button_Delete;          //删除按钮

    public GameObject Button_BangerSetting;   //炮弹设置按钮

    public GameObject Button_SetEnemy;        //设置敌人按钮

    public GameObject Button_SetAlly;         //设置盟友按钮

    [Header("【对话框部分】")]
    public GameObject TalkingBox;             //对话框（用于调整炮弹数量与主菜单控制）

    public GameObject Background;             //背景界面

    [Header("【炮弹数量设置】")]
    public GameObject BangerNumTalkingBox;    //炮弹数量设置

    public Text BangerNum;                    //炮弹数量

    public Text FireworksNum;                 //Fireworks数量

    public Text C4Num;                        //C4数量

    [Header("【主菜单设置】")]
    public GameObject MainMenuTalkingBox;     //主菜单

    public GameObject Confirm_ClearScence;    //清空场景确认菜单

    public GameObject Confirm_ModelChange;    //场景保存确认菜单

    public GameObject LoadScenceTalkingBox;  //加载场景（数据输入框主菜单）

    /// <summary>
    /// Its text is the scene string that Button_LoadScence passes to CreateScence.
    /// </summary>
    public InputField inputCode;             //输入框（输入场景布置数据）

    public GameObject SaveScenceTalkingBox;  //保存场景（数据保存框主菜单）

    public GameObject CopyCreateCodeTalkingBox;  //复制场景数据（数据输出框主菜单）

    public GameObject Confirm_ToMainMenu;     //返回主菜单

    /// <summary>
    /// Refilled with a fresh SaveScence result each time TalkingBox_CopyCreateCode opens the copy
    /// panel; Button_CopyCode copies from it.
    /// </summary>
    public InputField outputCode;            //输出框（输出场景布置数据）

    [Header("【场景自动生成模式】")]
    public bool AutoCreate;                    //是否需要场景自动生成（测试模式与游戏模式加载的数据不同）

    /// <summary>
    /// PlayerPrefs key read in Start. A layout stored by the slot buttons comes back only if
    /// GameController holds one of the keys they write, such as CreateScence01.
    /// </summary>
    private string createScenceName;           //用于保存的字符串名称（不同模式间进行数据同步）

    void Start()
    {
        // Both dialog layers start hidden, whatever state they had in the scene.
        TalkingBox.SetActive(false);
        Background.SetActive(false);

        //场景自动生成
        if(AutoCreate == true)
        {
            // The key comes from the object named GameController; if no object has that exact
            // name, Find returns null.
            createScenceName = GameObject.Find("GameController").GetComponent<GameController>().createScenceName;
            // The second argument is used only when the key is absent: a two-object layout with
            // ammo counts of 3, 3 and 2.
            createString = PlayerPrefs.GetString(createScenceName, "<Banger=3,Fireworks=3,C4=2>name=Nian,x=-7.234,y=-3.283773,r=0,tag=Player;name=Xi,x=2.75,y=-3.253773,r=0,tag=Enemy;");
            // Clearing first removes objects already placed in the scene. Destroy is deferred to
            // the end of the frame, which does not affect the objects CreateScence instantiates
            // next.
            ClearScence();
            CreateScence(createString);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Polled every frame rather than cached. When TalkingBox_Confirm_ModelChange or
        // ModelChange_Direct flips the flag on GameController, the change reaches this copy on the
        // next Update.
        createModel = GameObject.Find("GameController").GetComponent<GameController>().createModel;

        // ModelChange must run first. It sets Button_SetEnemy and Button_SetAlly from the mode
        // alone, and ChoseObjectCheck then hides them again unless an enemy prefab is selected in
        // create mode.
        ModelChange();

        ChoseObjectCheck();

    }

    //场景信息搜索【功能代码】
    public void ScenceSearch()
    {
        //搜索当前场景所有角色
        allPlayer = GameObject.FindGameObjectsWithTag("Player");
        // Only these three tags are searched, saved or cleared, so objects with any other tag are
        // ignored by SaveScence and ClearScence.
        allEnemy = GameObject.FindGameObjectsWithTag("Enemy");
        allItem = GameObject.FindGameObjectsWithTag("Item");
    }

    //场景物体控制函数
    //按键绑定函数(改变对象方向)
    public void ChoseObject_Flip()
    {
        //当选择对象不为空时
        if (choseObject != null)
        {
            // Negating the x scale mirrors the object horizontally, and a second press restores
            // it. The save text records no scale, so a flip is not part of what SaveScence writes.
            Vector3 newScale = choseObject.transform.localScale;
            newScale.x *= -1;
            choseObject.transform.localScale = newScale;
        }

        //按键音效
        SoundManager.ButtonPlay();
    }

    //按键绑定函数(改变对象旋转方式（顺时针90°）)
    public void ChoseObject_Rotate()
    {
        //当选择对象不为空时
        if (choseObject != null)
        {
            // Each press adds a 90° clockwise turn about z, so four presses return to the start.
            // eulerAngles.z then reads 270, 180, 90 and 0, which SaveScence turns into r values of
            // 90, 180, 270 and 0.
            choseObject.transform.Rotate(0, 0, -90);
        }

        //按键音效
        SoundManager.ButtonPlay();
    }

    //按键绑定函数(还原对象位置和旋转方式)
    public void ChoseObject_Reset()
    {
        //当选择对象不为空时
        if (choseObject != null)
        {
            // Moves the object back to the spawn point and clears its rotation. localScale is
            // untouched, so a flip survives a reset.
            choseObject.transform.position = createPoint.transform.position;
            choseObject.transform.rotation = Quaternion.Euler(Vector3.zero);
        }

       //按键音效
       SoundManager.ButtonPlay();
    }

    //按键绑定函数(删除对象)
    public void ChoseObject_Delete()
    {
        //当选择对象不为空时
        if (choseObject != null)
        {
            // Destroy takes effect at the end of the frame. Afterwards choseObject compares equal
            // to null under Unity's overloaded ==, so the other handlers and ChoseObjectCheck skip
            // it.
            Destroy(choseObject);
        }

        //按键音效
        SoundManager.ButtonPlay();
    }

    //按键绑定函数(将对象设置为敌人)
    public void ChoseObject_SetEnemy()
    {
        //当选择对象不为空时
        if (choseObject != null)
        {
            // The tag decides which array ScenceSearch places the object in and which Clear method
            // removes it. It is also written into the save text as tag=Enemy.
            choseObject.tag = "Enemy";
        }

        //按键音效
        SoundManager.ButtonPlay();
    }

    //按键绑定函数(将对象设置为盟友)
    public void ChoseObject_SetAlly()
    {
        //当选择对象不为空时
        if (choseObject != null)
        {
            // Ally maps to the Item tag, the same tag as ordinary placed pieces, so the object is
            // removed by ClearItem and saved with tag=Item.
            choseObject.tag = "Item";
        }

        //按键音效
        SoundManager.ButtonPlay();
    }

    //场景物体加载/清空【功能代码】
    //方法代码（清空场景）
    public void ClearScence()
    {
        // Each Clear method searches by tag again instead of using the stored arrays, so objects
        // placed or re-tagged since the last search are removed too.
        ClearPlayer();
        ClearEnemy();
        ClearItem();
    }

    //方法代码（遍历数组，清除对应集合中的所有对象）
    public void ClearPlayer()
    {
        allPlayer = GameObject.FindGameObjectsWithTag("Player");
        
        //遍历数组，清空场景
        foreach (GameObject player in allPlayer)
        {
            // Destroy is deferred to the end of the frame, so these objects can still be found by
            // tag until then.
            Destroy(player);
        }
    }

    public void ClearEnemy()
    {
        allEnemy = GameObject.FindGameObjectsWithTag("Enemy");

        //遍历数组，清空场景
        foreach (GameObject enemy in allEnemy)
        {
            Destroy(enemy);
        }
    }

    public void ClearItem()
    {
        allItem = GameObject.FindGameObjectsWithTag("Item");

        //遍历数组，清空场景
        foreach (GameObject item in allItem)
        {
            Destroy(item);
        }
    }

    //场景物体存储【功能代码】
    //保存场景物品信息（返回一个字符串，即场景加载语句）
    public string SaveScence()
    {
        //字符串长度可变
        System.Text.StringBuilder saveString = new System.Text.StringBuilder();

        //搜索场景中的信息
        ScenceSearch();

        //加载基础信息
        int banger = GameObject.Find("GameController").GetComponent<GameController>().bangerNum;
        int fireworks = GameObject.Find("GameController").GetComponent<GameController>().fireworksNum;
        int c4 = GameObject.Find("GameController").GetComponent<GameController>().c4Num;
        // The header comes first; counts of 3, 3 and 2 give <Banger=3,Fireworks=3,C4=2>.
        // CreateScence reads these three values by position, not by key.
        saveString.Append(string.Format("<Banger={0},Fireworks={1},C4={2}>", banger, fireworks, c4));

        //场景加载工具（绑定数组）
        GameObject[][] allGameObject = { allPlayer, allEnemy, allItem };

        //加载物品信息
        foreach (GameObject[] allObject in allGameObject)
        {
            // Objects are written in tag order Player, Enemy, Item. Inside this loop, gameObject
            // is the loop variable, not this component's own GameObject.
            foreach (GameObject gameObject in allObject)
            {
                // Every tagged object needs a BasicData component. Its Name is the text
                // CreateScence matches against its case labels, unlike the Unity object name,
                // which carries a (Clone) suffix.
                string name = gameObject.GetComponent<BasicData>().Name;
                Vector3 position = gameObject.transform.position;
                //r为顺时针角度：CreateScence按Euler(0, 0, -r)还原
                float rotation = (360 - gameObject.transform.rotation.eulerAngles.z) % 360;
                string tag = gameObject.tag;
                // InvariantCulture fixes the decimal separator as '.', matching the
                // InvariantCulture float.Parse calls in CreateScence.
                saveString.Append(string.Format(System.Globalization.CultureInfo.InvariantCulture, "name={0},x={1},y={2},r={3},tag={4};", name, position.x, position.y, rotation, tag));
            }
        }

        //返回一个string类型数据
        return saveString.ToString();
    }

    //加载场景物品信息（该方法用于输入创造对象的语句，返回一组创造物体的集合）
    public void CreateScence(string input)
    {
        //以<>为单位分开字符串
        string[] inputArray = input.Split(new char[] { '<', '>' });

        //检测是否为空
        if (inputArray.Length < 3)
        {
            // For "<A>B", Split gives "", "A" and "B", so fewer than three parts means no complete
            // header. An empty input gives a single part and returns here before any ammo count
            // changes.
            return;
        }

        //获取Banger、Fireworks、C4
        string scenceString1 = '<' + inputArray[1] + '>';

        //获取场景物体创造语句
        string scenceString2 = inputArray[2];

        //分割字符串（获得物品数量情况）
        string[] info1 = scenceString1.Replace("<", "").Replace(">", "").Split(',');

        //检测是否为空
        if (info1.Length < 3)
        {
            // The header needs at least three comma-separated parts. Any parts after the third are
            // ignored.
            return;
        }

        //转换并加载
        int banger = int.Parse(info1[0].Substring(info1[0].IndexOf("=") + 1));
        // Only the text after the first '=' is parsed, so key names are not checked. int.Parse
        // throws on text that is not an integer, which ends the load before any object is created.
        int fireworks = int.Parse(info1[1].Substring(info1[1].IndexOf("=") + 1));
        int c4 = int.Parse(info1[2].Substring(info1[2].IndexOf("=") + 1));
        // The counts are written to GameController before any object record is read, so they are
        // kept even if a later record stops the loop.
        GameObject.Find("GameController").GetComponent<GameController>().bangerNum = banger;
        GameObject.Find("GameController").GetComponent<GameController>().fireworksNum = fireworks;
        GameObject.Find("GameController").GetComponent<GameController>().c4Num = c4;

        //分割字符串（循环余下的每一组名称、位置信息）
        string[] scence = scenceString2.Split(new char[] { ';' });           //分割得到的多个字符串

        // Records are split on ';' and each field is read by position, in the order name, x, y, r,
        // tag, whatever key appears before '='.
        foreach (string info2 in scence)
        {
            //分割字符串（获得单个物体的属性信息）
            string[] properties = info2.Split(',');

            //检测是否为空
            if (properties.Length < 5 )
            {
                // A record with fewer than five fields ends the whole load, not just that record.
                // The trailing empty entry stops here as intended, but a short record in the
                // middle also stops here and leaves all later records unbuilt.
                return;
            }

            //转换数值
            string name = properties[0].Substring(properties[0].IndexOf("=") + 1);
            float positionX = float.Parse(properties[1].Substring(properties[1].IndexOf("=") + 1), System.Globalization.CultureInfo.InvariantCulture);
            float positionY = float.Parse(properties[2].Substring(properties[2].IndexOf("=") + 1), System.Globalization.CultureInfo.InvariantCulture);
            // Every rebuilt object lies on the z = 0 plane, whatever depth it was saved from.
            float positionZ = 0;
            // r is a clockwise angle, so 90 becomes Euler(0, 0, -90), the same orientation one
            // Rotate press gives.
            float rotation = float.Parse(properties[3].Substring(properties[3].IndexOf("=") + 1), System.Globalization.CultureInfo.InvariantCulture);
            // The tag is applied exactly as written. A tag other than Player, Enemy or Item leaves
            // the object out of later saves and clears.
            string tag = properties[4].Substring(properties[4].IndexOf("=") + 1);

            //物体创造
            switch (name)
            {
                // A name with no matching case label creates nothing, and the loop moves on to the
                // next record. Each case instantiates the prefab and then sets its position,
                // rotation and tag from the record.
                case "Nian":
                    GameObject nian = Instantiate(Nian);
                    nian.transform.position = new Vector3(positionX, positionY, positionZ);
                    nian.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    nian.tag = tag;
                    break;

                case "Xi":
                    GameObject xi = Instantiate(Xi);
                    xi.transform.position = new Vector3(positionX, positionY, positionZ);
                    xi.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    xi.tag = tag;
                    break;

                case "DuskDragon":
                    GameObject dark = Instantiate(DuskDragon);
                    dark.transform.position = new Vector3(positionX, positionY, positionZ);
                    dark.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    dark.tag = tag;
                    break;

                case "BigMouth":
                    GameObject bigMouth = Instantiate(BigMouth);
                    bigMouth.transform.position = new Vector3(positionX, positionY, positionZ);
                    bigMouth.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    bigMouth.tag = tag;
                    break;

                case "BOSS":
                    GameObject boss = Instantiate(BOSS);
                    boss.transform.position = new Vector3(positionX, positionY, positionZ);
                    boss.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    boss.tag = tag;
                    break;

                case "Stone_BigBall":
                    GameObject stone_BigBall = Instantiate(Stone_BigBall);
                    stone_BigBall.transform.position = new Vector3(positionX, positionY, positionZ);
                    stone_BigBall.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    stone_BigBall.tag = tag;
                    break;

                case "Stone_Box":
                    GameObject stone_Box = Instantiate(Stone_Box);
                    stone_Box.transform.position = new Vector3(positionX, positionY, positionZ);
                    stone_Box.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    stone_Box.tag = tag;
                    break;

                case "Stone_Rectangle_Long":
                    GameObject stone_Rectangle_Long = Instantiate(Stone_Rectangle_Long);
                    stone_Rectangle_Long.transform.position = new Vector3(positionX, positionY, positionZ);
                    stone_Rectangle_Long.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    stone_Rectangle_Long.tag = tag;
                    break;

                case "Stone_Rectangle_Middle":
                    GameObject stone_Rectangle_Middle = Instantiate(Stone_Rectangle_Middle);
                    stone_Rectangle_Middle.transform.position = new Vector3(positionX, positionY, positionZ);
                    stone_Rectangle_Middle.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    stone_Rectangle_Middle.tag = tag;
                    break;

                case "Stone_Rectangle_Short":
                    GameObject stone_Rectangle_Short = Instantiate(Stone_Rectangle_Short);
                    stone_Rectangle_Short.transform.position = new Vector3(positionX, positionY, positionZ);
                    stone_Rectangle_Short.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    stone_Rectangle_Short.tag = tag;
                    break;

                case "Stone_Square":
                    GameObject stone_Square = Instantiate(Stone_Square);
                    stone_Square.transform.position = new Vector3(positionX, positionY, positionZ);
                    stone_Square.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    stone_Square.tag = tag;
                    break;

                case "Stone_TriangleA":
                    GameObject stone_TriangleA = Instantiate(Stone_TriangleA);
                    stone_TriangleA.transform.position = new Vector3(positionX, positionY, positionZ);
                    stone_TriangleA.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    stone_TriangleA.tag = tag;
                    break;

                case "Stone_TriangleB":
                    GameObject stone_TriangleB = Instantiate(Stone_TriangleB);
                    stone_TriangleB.transform.position = new Vector3(positionX, positionY, positionZ);
                    stone_TriangleB.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    stone_TriangleB.tag = tag;
                    break;

                case "Wood_Ball":
                    GameObject wood_Ball = Instantiate(Wood_Ball);
                    wood_Ball.transform.position = new Vector3(positionX, positionY, positionZ);
                    wood_Ball.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    wood_Ball.tag = tag;
                    break;

                case "Wood_BigBall":
                    GameObject wood_BigBall = Instantiate(Wood_BigBall);
                    wood_BigBall.transform.position = new Vector3(positionX, positionY, positionZ);
                    wood_BigBall.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    wood_BigBall.tag = tag;
                    break;

                case "Wood_Box":
                    GameObject wood_Box = Instantiate(Wood_Box);
                    wood_Box.transform.position = new Vector3(positionX, positionY, positionZ);
                    wood_Box.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    wood_Box.tag = tag;
                    break;

                case "Wood_Rectangle_Long":
                    GameObject wood_Rectangle_Long = Instantiate(Wood_Rectangle_Long);
                    wood_Rectangle_Long.transform.position = new Vector3(positionX, positionY, positionZ);
                    wood_Rectangle_Long.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    wood_Rectangle_Long.tag = tag;
                    break;

                case "Wood_Rectangle_Middle":
                    GameObject wood_Rectangle_Middle = Instantiate(Wood_Rectangle_Middle);
                    wood_Rectangle_Middle.transform.position = new Vector3(positionX, positionY, positionZ);
                    wood_Rectangle_Middle.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    wood_Rectangle_Middle.tag = tag;
                    break;

                case "Wood_Rectangle_Short":
                    GameObject wood_Rectangle_Short = Instantiate(Wood_Rectangle_Short);
                    wood_Rectangle_Short.transform.position = new Vector3(positionX, positionY, positionZ);
                    wood_Rectangle_Short.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    wood_Rectangle_Short.tag = tag;
                    break;

                case "Wood_Square":
                    GameObject wood_Square = Instantiate(Wood_Square);
                    wood_Square.transform.position = new Vector3(positionX, positionY, positionZ);
                    wood_Square.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    wood_Square.tag = tag;
                    break;

                case "Wood_TriangleA":
                    GameObject wood_TriangleA = Instantiate(Wood_TriangleA);
                    wood_TriangleA.transform.position = new Vector3(positionX, positionY, positionZ);
                    wood_TriangleA.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    wood_TriangleA.tag = tag;
                    break;

                case "Wood_TriangleB":
                    GameObject wood_TriangleB = Instantiate(Wood_TriangleB);
                    wood_TriangleB.transform.position = new Vector3(positionX, positionY, positionZ);
                    wood_TriangleB.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    wood_TriangleB.tag = tag;
                    break;

                case "Banger_Item":
                    GameObject banger_Item = Instantiate(Banger_Item);
                    banger_Item.transform.position = new Vector3(positionX, positionY, positionZ);
                    banger_Item.transform.rotation = Quaternion.Euler(0, 0, -rotation);
                    banger_Item.tag = tag;
                    break;
            }
        }
    }

    //按键绑定函数（创建对应物体）
    //木头艺术品（9个）
    public void Create_Wood_Box()
    {
        // Spawns the prefab at createPoint with no rotation, keeping its own tag and scale. Every
        // Create_ method below follows this pattern for its own prefab field.
        Instantiate(Wood_Box, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Wood_Rectangle_Long()
    {
        Instantiate(Wood_Rectangle_Long, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Wood_Rectangle_Middle()
    {
        Instantiate(Wood_Rectangle_Middle, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Wood_Rectangle_Short()
    {
        Instantiate(Wood_Rectangle_Short, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Wood_Square()
    {
        Instantiate(Wood_Square, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Wood_TriangleA()
    {
        Instantiate(Wood_TriangleA, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Wood_TriangleB()
    {
        Instantiate(Wood_TriangleB, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Wood_Ball()
    {
        Instantiate(Wood_Ball, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Wood_BigBall()
    {
        Instantiate(Wood_BigBall, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    //文物（8个）
    public void Create_Stone_Box()
    {
        Instantiate(Stone_Box, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Stone_Rectangle_Long()
    {
        Instantiate(Stone_Rectangle_Long, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Stone_Rectangle_Middle()
    {
        Instantiate(Stone_Rectangle_Middle, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Stone_Rectangle_Short()
    {
        Instantiate(Stone_Rectangle_Short, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Stone_Square()
    {
        Instantiate(Stone_Square, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Stone_TriangleA()
    {
        Instantiate(Stone_TriangleA, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Stone_TriangleB()
    {
        Instantiate(Stone_TriangleB, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Stone_BigBall()
    {
        Instantiate(Stone_BigBall, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    //补给箱
    public void Create_Banger_Item()
    {
        // The supply box uses the Banger_Item field, which CreateScence also rebuilds from records
        // named Banger_Item.
        Instantiate(Banger_Item, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }


    //敌人（BigMouth、DuskDragon、BOSS、Nian、Xi）
    public void Create_BigMouth()
    {
        Instantiate(BigMouth, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_DuskDragon()
    {
        Instantiate(DuskDragon, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_BOSS()
    {
        Instantiate(BOSS, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Nian()
    {
        Instantiate(Nian, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Create_Xi()
    {
        Instantiate(Xi, createPoint.transform.position, Quaternion.identity);

        //按键音效
        SoundManager.ButtonPlay();
    }

    //场景创建模式界面改写
    public void ModelChange()
    {
        // Called every frame from Update, so any of these UI objects switched elsewhere is set
        // back to match the mode on the next frame.
        if(createModel == true)
        {
            Joystick.SetActive(true);
            Text_CreateModel.SetActive(true);
            Text_RealTimeModel.SetActive(false);
            SelectionBox.SetActive(true);
            CreatePoint.SetActive(true);
            Button_MainMenu.SetActive(true);
            Button_Flip.SetActive(true);
            Button_Rotate.SetActive(true);
            Button_Reset.SetActive(true);
            Button_Delete.SetActive(true);
            Button_BangerSetting.SetActive(true);
            Button_SetEnemy.SetActive(true);
            Button_SetAlly.SetActive(true);
        }
        else
        {
            Joystick.SetActive(false);
            Text_CreateModel.SetActive(false);
            if (AutoCreate == true)
            {
                Text_RealTimeModel.SetActive(false);
            }
            else
            {
                Text_RealTimeModel.SetActive(true);
            }
            SelectionBox.SetActive(false);
            CreatePoint.SetActive(false);
            Button_MainMenu.SetActive(false);
            Button_Flip.SetActive(false);
            Button_Rotate.SetActive(false);
            Button_Reset.SetActive(false);
            Button_Delete.SetActive(false);
            Button_BangerSetting.SetActive(false);
            Button_SetEnemy.SetActive(false);
            Button_SetAlly.SetActive(false);
        }
    }

    //分辨当前绑定对象，进行按键界面改写
    public void ChoseObjectCheck()
    {
        //如果物体不为空
        if(choseObject != null)
        {
            // Component.name is the GameObject name, which carries a (Clone) suffix on
            // instantiated prefabs. Removing it turns "Nian(Clone)" into "Nian" for the checks
            // below.
            string objectName = choseObject.GetComponent<BasicData>().name;
            objectName = objectName.Replace("(Clone)", "");

            //如果选择的是敌方单位
            if(objectName == "Nian" || objectName == "Xi" || objectName == "BigMouth" || objectName == "DuskDragon" || objectName == "BOSS")
            {
                // For an enemy outside create mode nothing is set here, because ModelChange has
                // already hidden both buttons this frame.
                if(createModel == true)
                {
                    Button_SetEnemy.SetActive(true);
                    Button_SetAlly.SetActive(true);
                }
            }
            //如果选择的是其他物体
            else
            {
                Button_SetEnemy.SetActive(false);
                Button_SetAlly.SetActive(false);
            }
        }
        else
        {
            Button_SetEnemy.SetActive(false);
            Button_SetAlly.SetActive(false);
        }

    }

    //按键绑定函数（开启/关闭对话框、背景等工具）
    public void TalkingBox_Hide()
    {
        // Closes the container and background. The child panels keep their active state until the
        // next TalkingBox opener resets them.
        TalkingBox.SetActive(false);
        Background.SetActive(false);

        //按键音效
        SoundManager.ButtonPlay();

    }

    public void TalkingBox_BangerNum()
    {
        // Every TalkingBox opener shows the container and background, then enables exactly one of
        // the eight child panels and disables the other seven, so only one dialog is visible at a
        // time.
        TalkingBox.SetActive(true);
        Background.SetActive(true);

        //按键音效
        SoundManager.ButtonPlay();

        //其他界面隐藏
        BangerNumTalkingBox.SetActive(true);
        MainMenuTalkingBox.SetActive(false);
        Confirm_ClearScence.SetActive(false);
        Confirm_ModelChange.SetActive(false);
        LoadScenceTalkingBox.SetActive(false);
        SaveScenceTalkingBox.SetActive(false);
        CopyCreateCodeTalkingBox.SetActive(false);
        Confirm_ToMainMenu.SetActive(false);
    }

    public void TalkingBox_MainMenu()
    {
        TalkingBox.SetActive(true);
        Background.SetActive(true);

        //按键音效
        SoundManager.ButtonPlay();

        //其他界面隐藏
        BangerNumTalkingBox.SetActive(false);
        MainMenuTalkingBox.SetActive(true);
        Confirm_ClearScence.SetActive(false);
        Confirm_ModelChange.SetActive(false);
        LoadScenceTalkingBox.SetActive(false);
        SaveScenceTalkingBox.SetActive(false);
        CopyCreateCodeTalkingBox.SetActive(false);
        Confirm_ToMainMenu.SetActive(false);
    }

    public void TalkingBox_Confirm_ClearScence()
    {
        TalkingBox.SetActive(true);
        Background.SetActive(true);

        //按键音效
        SoundManager.ButtonPlay();

        //其他界面隐藏
        BangerNumTalkingBox.SetActive(false);
        MainMenuTalkingBox.SetActive(false);
        Confirm_ClearScence.SetActive(true);
        Confirm_ModelChange.SetActive(false);
        LoadScenceTalkingBox.SetActive(false);
        SaveScenceTalkingBox.SetActive(false);
        CopyCreateCodeTalkingBox.SetActive(false);
        Confirm_ToMainMenu.SetActive(false);
    }

    public void TalkingBox_Confirm_ModelChange()
    {
       //如果处于创建模式
       if(createModel == true)
       {
            // In create mode, leaving the mode goes through the Confirm_ModelChange panel instead
            // of switching at once.
            TalkingBox.SetActive(true);
            Background.SetActive(true);

            //按键音效
            SoundManager.ButtonPlay();

            //其他界面隐藏
            BangerNumTalkingBox.SetActive(false);
            MainMenuTalkingBox.SetActive(false);
            Confirm_ClearScence.SetActive(false);
            Confirm_ModelChange.SetActive(true);
            LoadScenceTalkingBox.SetActive(false);
            SaveScenceTalkingBox.SetActive(false);
            CopyCreateCodeTalkingBox.SetActive(false);
            Confirm_ToMainMenu.SetActive(false);
        }
       //如果处于实时模式
       else
       {
            // From real-time mode, the switch into create mode happens at once without a dialog.
            // This component's createModel copy and the UI follow on the next Update.
            GameObject.Find("GameController").GetComponent<GameController>().createModel = true;

            //开启/关闭当前对话框和背景界面
            TalkingBox.SetActive(false);
            Background.SetActive(false);

            //按键音效
            SoundManager.ButtonPlay();
        }
    }

    public void TalkingBox_LoadScence()
    {
        TalkingBox.SetActive(true);
        Background.SetActive(true);

        //按键音效
        SoundManager.ButtonPlay();

        //其他界面隐藏
        BangerNumTalkingBox.SetActive(false);
        MainMenuTalkingBox.SetActive(false);
        Confirm_ClearScence.SetActive(false);
        Confirm_ModelChange.SetActive(false);
        LoadScenceTalkingBox.SetActive(true);
        SaveScenceTalkingBox.SetActive(false);
        CopyCreateCodeTalkingBox.SetActive(false);
        Confirm_ToMainMenu.SetActive(false);
    }

    public void TalkingBox_SaveScence()
    {
        TalkingBox.SetActive(true);
        Background.SetActive(true);

        //按键音效
        SoundManager.ButtonPlay();

        //其他界面隐藏
        BangerNumTalkingBox.SetActive(false);
        MainMenuTalkingBox.SetActive(false);
        Confirm_ClearScence.SetActive(false);
        Confirm_ModelChange.SetActive(false);
        LoadScenceTalkingBox.SetActive(false);
        SaveScenceTalkingBox.SetActive(true);
        CopyCreateCodeTalkingBox.SetActive(false);
        Confirm_ToMainMenu.SetActive(false);
    }

    public void TalkingBox_CopyCreateCode()
    {
        TalkingBox.SetActive(true);
        Background.SetActive(true);

        //按键音效
        SoundManager.ButtonPlay();

        //其他界面隐藏
        BangerNumTalkingBox.SetActive(false);
        MainMenuTalkingBox.SetActive(false);
        Confirm_ClearScence.SetActive(false);
        Confirm_ModelChange.SetActive(false);
        LoadScenceTalkingBox.SetActive(false);
        SaveScenceTalkingBox.SetActive(false);
        CopyCreateCodeTalkingBox.SetActive(true);
        // The output box holds the scene as it was when this panel opened. Objects changed while
        // the panel stays open are not reflected until it is opened again.
        Confirm_ToMainMenu.SetActive(false);

        //对输出框内容随复制更新
        outputCode.text = SaveScence();

    }

    public void TalkingBox_Confirm_ToMainMenu()
    {
        TalkingBox.SetActive(true);
        Background.SetActive(true);

        //按键音效
        SoundManager.ButtonPlay();

        //其他界面隐藏
        BangerNumTalkingBox.SetActive(false);
        MainMenuTalkingBox.SetActive(false);
        Confirm_ClearScence.SetActive(false);
        Confirm_ModelChange.SetActive(false);
        LoadScenceTalkingBox.SetActive(false);
        SaveScenceTalkingBox.SetActive(false);
        CopyCreateCodeTalkingBox.SetActive(false);
        Confirm_ToMainMenu.SetActive(true);
    }

    public void Button_ToMainMenu()
    {
        // LoadScene by name needs a scene called MainMenu in the build. The switch completes on a
        // later frame, so the sound call below still runs.
        SceneManager.LoadScene("MainMenu");

        //按键音效
        SoundManager.ButtonPlay();
    }

    //按键绑定函数（主菜单其他功能按键）
    public void Button_CopyCode()
    {
        //获取输出框的文本
        TextEditor textEditor = new TextEditor();
        // TextEditor is the IMGUI text helper. SelectAll followed by Copy puts its whole text on
        // the system clipboard without showing any field.
        textEditor.text = outputCode.text;

        //完全选择输出框的文本，并复制
        textEditor.SelectAll();
        textEditor.Copy();

        //按键音效
        SoundManager.ButtonPlay();
    }

    //按键绑定函数（切换到实时模式）
    public void ModelChange_Direct()
    {
        // The UI changes on the next Update, when createModel is copied back and ModelChange hides
        // the editor controls.
        GameObject.Find("GameController").GetComponent<GameController>().createModel = false;

        //开启/关闭当前对话框和背景界面
        TalkingBox.SetActive(false);
        Background.SetActive(false);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void BangerNumSetting()
    {
        // TryParse writes 0 to the out field when parsing fails, so an empty or non-numeric box
        // such as "abc" sets that count to 0 rather than leaving it unchanged. Each of the three
        // values is parsed independently.
        int.TryParse(BangerNum.text, out GameObject.Find("GameController").GetComponent<GameController>().bangerNum);
        int.TryParse(FireworksNum.text, out GameObject.Find("GameController").GetComponent<GameController>().fireworksNum);
        int.TryParse(C4Num.text, out GameObject.Find("GameController").GetComponent<GameController>().c4Num);

        //开启/关闭当前对话框和背景界面
        TalkingBox.SetActive(false);
        Background.SetActive(false);

        //按键音效
        SoundManager.ButtonPlay();
    }

    /// <summary>
    /// Removes only objects tagged Player, Enemy or Item; the ammo counts on GameController keep
    /// their values.
    /// </summary>
    public void Button_ClearScence()
    {
        //清空场景
        ClearScence();

        //开启/关闭当前对话框和背景界面
        TalkingBox.SetActive(false);
        Background.SetActive(false);

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Button_LoadScence()
    {
        //清空场景
        ClearScence();

        //重载场景
        createString = inputCode.text;
        // The scene is cleared before parsing, so text that fails the header checks in
        // CreateScence leaves an empty scene and the previous ammo counts.
        CreateScence(createString);

        //开启/关闭当前对话框和背景界面
        TalkingBox.SetActive(false);
        Background.SetActive(false);

        //按键音效
        SoundManager.ButtonPlay();
    }

    /// <summary>
    /// Only empties the box; the scene and createString are left as they were.
    /// </summary>
    public void Button_ClearInputField()
    {
        //输入框清空
        inputCode.text = "";

        //按键音效
        SoundManager.ButtonPlay();
    }

    public void Button_Save_CreateScence01()
    {
        // Each slot overwrites its own PlayerPrefs key with the current layout. Start reads a slot
        // back only when AutoCreate is set and GameController.createScenceName names that key.
        saveString = SaveScence();
        PlayerPrefs.SetString("CreateScence01", saveString);

        //按键音效
        SoundManager.ButtonPlay();

        //开启/关闭当前对话框和背景界面
        TalkingBox.SetActive(false);
        Background.SetActive(false);
    }

    public void Button_Save_CreateScence02()
    {
        saveString = SaveScence();
        // Same as slot 01, stored under the key CreateScence02.
        PlayerPrefs.SetString("CreateScence02", saveString);

        //按键音效
        SoundManager.ButtonPlay();

        //开启/关闭当前对话框和背景界面
        TalkingBox.SetActive(false);
        Background.SetActive(false);
    }

    public void Button_Save_CreateScence03()
    {
        saveString = SaveScence();
        // Same as slot 01, stored under the key CreateScence03.
        PlayerPrefs.SetString("CreateScence03", saveString);

        //按键音效
        SoundManager.ButtonPlay();

        //开启/关闭当前对话框和背景界面
        TalkingBox.SetActive(false);
        Background.SetActive(false);
    }

}

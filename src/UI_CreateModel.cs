/*
 * Shows or hides the editing interface every frame according to the create-mode flag on the
 * GameController object. It also limits the enemy and ally buttons to selected objects of certain
 * character types. Update copies the flag, ModelChange then sets every linked control to match it,
 * and ChoseObjectCheck may then hide the two faction buttons again. ChoseObjectCheck must
 * therefore run after ModelChange. The talking-box methods are separate handlers that open or hide
 * a dialog.
 */
using UnityEngine;

public class UI_CreateModel : MonoBehaviour
{
    private bool createModel;

    [Header("【组件链接】")]
    public SaveAndLoad saveAndLoad;
    public GameObject Joystick;
    public GameObject Text_CreateModel;
    public GameObject Text_RealTimeModel;
    public GameObject SelectionBox;
    public GameObject CreatePoint;
    public GameObject Button_MainMenu;
    public GameObject Button_Flip;
    public GameObject Button_Rotate;
    public GameObject Button_Reset;
    public GameObject Button_Delete;
    public GameObject Button_BangerSetting;
    public GameObject Button_SetEnemy;
    public GameObject Button_SetAlly;

    [Header("【对话框部分】")]
    public GameObject TalkingBox;
    public GameObject Background;


    private void Start()
    {
        
    }



    private void Update()
    {
        // GameObject.Find runs every frame and needs an active object named GameController in the
        // scene.
        createModel = GameObject.Find("GameController").GetComponent<GameController>().createModel;
        ModelChange();
        ChoseObjectCheck();
    }



    /// <summary>
    /// 创建模式开关切换
    /// </summary>
    public void ModelChange()
    {
        // This also turns the enemy and ally buttons on. ChoseObjectCheck, which Update runs next,
        // turns them off again when nothing suitable is selected.
        if (createModel == true){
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
        else{
            Joystick.SetActive(false);
            Text_CreateModel.SetActive(false);
            Text_RealTimeModel.SetActive(true);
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

    /// <summary>
    /// 检查选中物体是否为可设置物体
    /// </summary>
    public void ChoseObjectCheck()
    {
        if (saveAndLoad.choseObject != null){
            // Component.name returns the owning GameObject's name. Stripping the (Clone) suffix
            // lets instantiated prefab copies match the listed names, so for example Nian(Clone)
            // becomes Nian.
            string choseObjectName = saveAndLoad.choseObject.GetComponent<BasicData>().name;
            choseObjectName = choseObjectName.Replace("(Clone)", "");
            if (choseObjectName == "Nian" ||
                choseObjectName == "Xi" ||
                choseObjectName == "BigMouth" ||
                choseObjectName == "DuskDragon" ||
                choseObjectName == "BOSS"){
                // Outside create mode nothing changes here, so the buttons stay off as ModelChange
                // left them.
                if(createModel == true){
                    Button_SetEnemy.SetActive(true);
                    Button_SetAlly.SetActive(true);
                }
            }
            else{
                Button_SetEnemy.SetActive(false);
                Button_SetAlly.SetActive(false);
            }
        }
        else{
            Button_SetEnemy.SetActive(false);
            Button_SetAlly.SetActive(false);
        }
    }


    /// <summary>
    /// “对话框”隐藏
    /// </summary>
    public void TalkingBox_Hide()
    {
        TalkingBox.SetActive(false);
    }



    /// <summary>
    /// “对话框”个数显示调整
    /// </summary>
    public void TalkingBox_BangerNum()
    {
        // Opening the dialog also enables Background. TalkingBox_Hide does not turn Background off
        // again.
        TalkingBox.SetActive(true);
        Background.SetActive(true);
    }
}

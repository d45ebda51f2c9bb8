/*
 * Makes a placed object draggable and selectable while the level is in build mode. Each frame it
 * copies the build-mode flag from the GameController, moves the object to the mouse while a mouse
 * press on it is held, and turns its Highlight child on only when the SaveAndLoad object's chosen
 * object is this one. Outside build mode, dragging stops and the highlight is always off.
 */
using UnityEngine;

public class CreateModel : MonoBehaviour
{
    /// <summary>
    /// Set in OnMouseDown and cleared in OnMouseUp, so it is true only while a press that began on
    /// this object's collider is held.
    /// </summary>
    bool isClick = false;
    bool createModel;

    public GameObject Highlight;

    // Start is called before the first frame update
    void Start()
    {
        Highlight.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Re-read every frame, so toggling build mode on the GameController takes effect on this
        // object in the next frame.
        createModel = GameObject.Find("GameController").GetComponent<GameController>().createModel;

        //在建模模式下可拖拽
        if (isClick && createModel)
        {
            // ScreenToWorldPoint keeps the camera's own z, so the next line moves the object back
            // by the camera's z offset to return it to the play plane.
            transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            //取消它z轴上的变化
            transform.position += new Vector3(0, 0, -Camera.main.transform.position.z);
        }

        HighlightSetting();

    }

    private void OnMouseDown()
    {
        isClick = true;

        //确定存档管理器选中对象
        if(createModel && GameObject.Find("SaveAndLoad") != null) {
            // The SaveAndLoad object is looked up by name and is optional; in scenes without it,
            // clicking still allows dragging but nothing is selected.
            GameObject.Find("SaveAndLoad").GetComponent<SaveAndLoad>().choseObject = this.gameObject;
        }


    }

    private void OnMouseUp()
    {
        isClick = false;
    }


    public void HighlightSetting()
    {
        //建模模式未开启时，关闭高光
        if (createModel == false)
        {
            // Returning here means the selection check below runs only in build mode.
            Highlight.SetActive(false);
            return;
        }

        //选中物体时，启用高光
        if (GameObject.Find("SaveAndLoad") != null)
        {
            //如果选中这一物体，则启用高光
            if (GameObject.Find("SaveAndLoad").GetComponent<SaveAndLoad>().choseObject == this.gameObject)
            {
                // Only the single object held in choseObject is highlighted; picking another
                // object turns this highlight off on the next frame.
                Highlight.SetActive(true);
            }
            else
            {
                Highlight.SetActive(false);
            }
        }
    }
}

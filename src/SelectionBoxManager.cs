/*
 * Switches a tabbed selection box between three panels so that exactly one of the wood list, stone
 * list and character list is active. Start opens the wood list. Each button handler turns on its
 * own panel, turns off the other two and plays the shared button sound.
 */
using UnityEngine;

public class SelectionBoxManager : MonoBehaviour
{
    [Header("【组件链接】")]
    public GameObject WoodItemList;
    public GameObject StoneItemList;
    public GameObject CharacterList;



    /// <summary>
    /// Starts on the wood tab, so the one-active-panel state holds before any button is pressed.
    /// </summary>
    private void Start()
    {
        WoodItemList.SetActive(true);
        StoneItemList.SetActive(false);
        CharacterList.SetActive(false);
    }



    private void Update()
    {
        
    }



    /// <summary>
    /// 物品栏打开按钮
    /// </summary>
    public void To_WoodItemList()
    {
        WoodItemList.SetActive(true);
        StoneItemList.SetActive(false);
        CharacterList.SetActive(false);
        // Uses SoundManager's static player, which works only after that component's Start has
        // assigned its audio source.
        SoundManager.ButtonPlay();
    }

    /// <summary>
    /// 石科技栏打开按钮
    /// </summary>
    public void To_StoneItemList()
    {
        WoodItemList.SetActive(false);
        StoneItemList.SetActive(true);
        CharacterList.SetActive(false);
        SoundManager.ButtonPlay();
    }

    /// <summary>
    /// 角色栏打开按钮
    /// </summary>
    public void To_CharacterList()
    {
        WoodItemList.SetActive(false);
        StoneItemList.SetActive(false);
        CharacterList.SetActive(true);
        SoundManager.ButtonPlay();
    }
}

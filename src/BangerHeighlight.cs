using UnityEngine;

public class BangerHeighlight : MonoBehaviour
{
    public string Name;
    public GameObject heighlight;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so only the entry whose Name matches currentType stays lit.
        if(GameObject.Find("GameController").GetComponent<GameController>().currentType == Name)
        {
            heighlight.SetActive(true);
        }
        else
        {
            heighlight.SetActive(false);
        }
    }
}

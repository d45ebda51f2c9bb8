/*
 * Moves the camera toward a target chosen each frame from the GameController's createModel flag.
 * In normal mode it eases after the object tagged Banger, offset and clamped to a min/max box; in
 * create mode it snaps to the WatchPoint object. Target selection runs in Update and movement in
 * LateUpdate, after objects have moved.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    //近景点跟踪物体
    public bool aimToBanger = true;

    //输出参数录入
    public Transform target;//跟随的自身
    public Vector3 offset;//z轴增距
    public Vector3 min;//xy轴下限
    public Vector3 max;//xy轴上限
    public float smoothing;//跟随丝滑度

    //观察点参数
    public bool aimToWatchPoint;
    public bool createModel;

    // Start is called before the first frame update
    void Start()
    {
        ChoseTarget();
    }

    void Awake()
    {
        
    }

    void LateUpdate()
    {
        CameraFollowing();
    }

    private void Update()
    {
        ChoseTarget();

        //如果允许近景模式，则录入参数
        if (aimToBanger && GameObject.FindGameObjectWithTag("Banger") != null)
        {
            target = GameObject.FindGameObjectWithTag("Banger").GetComponent<Transform>();
            aimToWatchPoint = false;
        }

        //如果允许观察模式，则录入参数
        if (aimToWatchPoint && GameObject.Find("WatchPoint") != null)
        {
            target = GameObject.Find("WatchPoint").GetComponent<Transform>();
            aimToBanger = false;
        }
    }

    //摄像机跟随逻辑输出函数
    public void CameraFollowing()
    {
        // A missing or destroyed target leaves the camera where it is.
        if (target != null && transform.position != target.position)
        {
            //如果允许近景模式，则进行逻辑输出
            if (aimToBanger == true)
            {
                Vector3 targetCanera = target.position + offset;
                targetCanera.x = Mathf.Clamp(targetCanera.x, min.x, max.x);
                targetCanera.y = Mathf.Clamp(targetCanera.y, min.y, max.y);
                targetCanera.z = transform.position.z;
                // Lerp with smoothing*deltaTime covers that fraction of the remaining gap each
                // frame: smoothing 6 at 60 fps moves a tenth of the way, so the camera eases in
                // rather than snapping.
                transform.position = Vector3.Lerp(transform.position, targetCanera, smoothing * Time.deltaTime);
            }
            //如果允许观察模式，则进行逻辑输出
            else if(aimToWatchPoint == true)
            {
                Vector3 targetCaneraWatchPoint = target.position;
                targetCaneraWatchPoint.z = transform.position.z;
                transform.position = targetCaneraWatchPoint;
            }
        }
    }

    //模式选择函数
    public void ChoseTarget()
    {
        // Re-read every frame, so both aim flags are overwritten to match the controller's current
        // mode.
        createModel = GameObject.Find("GameController").GetComponent<GameController>().createModel;
        if (createModel == true)
        {
            aimToBanger = false;
            aimToWatchPoint = true;
        }
        else
        {
            aimToBanger = true;
            aimToWatchPoint = false;
        }
    }
}

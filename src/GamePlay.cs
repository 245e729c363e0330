using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour
{
    /// <summary>
    /// Awake stores the scene's component here, so after Awake Instance hands back this object
    /// rather than building one.
    /// </summary>
    private static GamePlay instance;
    public static GamePlay Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GamePlay();
            }
            return instance;
        }
    }

    /// <summary>
    /// Starts even, so cam1 is the active view. Each press of ShiYe adds one: odd counts show cam2
    /// and even counts show cam1, e.g. the first press gives 3 and switches to cam2.
    /// </summary>
    private int ShiYe_Count = 2;   /// 视野次数统计

    public GameObject cam1;
    public GameObject cam2;
   
    /// <summary>
    /// Starts at 3 so that Teaching's first press gives 4 (4 % 3 == 1) and shows TS2, the second
    /// gives 5 and shows TS3, and the third gives 6, which saves the finished tutorial.
    /// </summary>
    private int count = 3;//教学点击次数

    public Animation Hand;  /// 教学手的动画
    public bool isLeft;
    public bool isRight;
    public bool isBegin = true;

    private float Angles = 5;  //角度转换数值



    public Transform Train;      //火车
    public float Speed = 0.2f;      //移动的速度
    public float Max_speed;
    public Slider ValueSpeed;
    public float cur_speed;

    /// <summary>
    /// 音乐
    /// </summary>
    private bool is_can_play_sound = true;
    public int mus_Count = 0;

    /// <summary>
    /// 教学函数
    /// </summary>
    public GameObject JiaoXue;
    public GameObject TS1;
    public GameObject TS2;
    public GameObject TS3;

    /// <summary>
    /// 点击触发转弯
    /// </summary>
    public bool is_turn_left = false;
    private float next_angle = 0;

    /// <summary>
    /// 暂停
    /// </summary>
    public GameObject Pause;

    public bool is_turning_left;
    private float cur_lerp;



    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // The flag is written by Teaching's last step, so a finished tutorial stays hidden on
        // later runs.
        if (Save.LoadPlaneJson().isTeaching)
        {
            JiaoXue.SetActive(false);
        }

        print(ValueSpeed.value);

        next_angle = Train.localRotation.y;
    }

    void Update()
    {
        if (isBegin)
        {
            // A train at rest with the slider near zero skips the speed step, so it does not creep
            // forward and back around zero.
            if (cur_speed <= 0 && ValueSpeed.value <= 0.01f)
            {
                return;
            }
            // Speed moves toward the slider's fraction of Max_speed at 5 units per second, e.g.
            // slider 0.5 and Max_speed 20 give 10, reached in about two seconds from rest, then it
            // wobbles around it.
            if (cur_speed <= ValueSpeed.value * Max_speed)
            {
                cur_speed += Time.deltaTime * 5;
            }
            else
            {
                cur_speed -= Time.deltaTime * 5;
            }
            // 火车一直往前走
            Train.Translate(0, 0, cur_speed * Time.deltaTime);
        }
    }

    /// <summary>
    /// 音乐按钮
    /// </summary>
    public void MusicButton()
    {
        if (is_can_play_sound)
        {
            AndroidTool.single.Ad2Func();

            is_can_play_sound = false;  

            mus_Count += 1;

            // Invoke runs on scaled time, so while paused the button stays locked until time
            // resumes.
            Invoke("setPlaySound", 3);
        }
    }

    public void setPlaySound()
    {
        is_can_play_sound = true;
    }

    public void ShiYe()  /// 视野的切换
    {
        AndroidTool.single.Ad2Func();

        ShiYe_Count += 1;
        if (ShiYe_Count % 2 == 1)
        {
            cam2.SetActive(true);
            cam1.SetActive(false);
        }
        else if(ShiYe_Count % 2 == 0)
        {
            cam2.SetActive(false);
            cam1.SetActive(true);
        }
    }


    public void Sure()  /// 教学函数的确定按钮
    {
        JiaoXue.SetActive(false);
    }

    public void Teaching()  ////教学弹出的窗口按钮
    {
        count++;  /// 3、4、5

        if (count % 3 == 1)
        {
            TS1.SetActive(false);
            TS2.SetActive(true);
            Hand.gameObject.SetActive(false);
        }
        if (count % 3 == 2)
        {
            TS2.SetActive(false);
            TS3.SetActive(true);
        }
        if (count % 3 == 0)
        {
            Data data = Save.LoadPlaneJson();
            data.isTeaching = true;
            Save.SavePlaneJson(data);
            JiaoXue.SetActive(false);
        }
    }

    public void PauseButton(int a)  /// 暂停按钮
    {
        AndroidTool.single.Ad2Func();

        // Only 11 and 22 change the pause state; any other value just makes the ad call.
        switch (a)
        {
            case 11:
                Pause.SetActive(true);
                // With timeScale 0, Time.deltaTime becomes 0, so Update stops moving the train.
                Time.timeScale = 0;
                break;
            case 22:
                Time.timeScale = 1;
                Pause.SetActive(false);
                break;
        }
    }
}

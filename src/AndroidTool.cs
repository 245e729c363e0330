/*
 * Bridges Unity to the current Android activity through a lazily created singleton that survives
 * scene loads. Awake fetches the activity and gives every AndroidToolEnum value an empty callback
 * slot. The public methods each call a Java method on the activity by name. CallAdEvent stores a
 * callback under an ad type and requests a video ad, sending the type's number as text.
 * AdSuccessCallBack gets that number back as text and runs the stored callback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary> 广告类型 </summary>
public enum AndroidToolEnum : int
{
    None=0,
    locklevel=1,
    
}

public class AndroidTool : MonoBehaviour
{

    /// <summary>
    /// Null until `single` is first read; from then on it holds the one component that every later
    /// caller shares.
    /// </summary>
    private static AndroidTool _single;
    private AndroidJavaClass jc;
    private AndroidJavaObject jo;

    /// <summary> 接口事件队列存储 </summary>
    private Dictionary<int, System.Delegate> actions;
    public  static AndroidTool single
    {
        get
        {
            // AddComponent runs Awake at once, so the dictionary and activity handle exist before
            // the getter returns. DontDestroyOnLoad keeps stored callbacks alive across scene
            // changes.
            if (_single == null)
            {
                GameObject go=new GameObject(objName);
                _single=go.AddComponent<AndroidTool>();
                DontDestroyOnLoad(go);
            }
            return _single;
        }
    }

    /// <summary> 广告回调 </summary>
    public delegate void AdCallBack();

    void Awake()
    {
        actions = new Dictionary<int, System.Delegate>();
        // Gives keys 0 (None) and 1 (locklevel). Each starts null, so an unregistered type can be
        // looked up without a missing-key error.
        foreach (int item in System.Enum.GetValues(typeof(AndroidToolEnum)))
        {
            actions.Add(item, null);
        }
        jc =new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo=jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    /// <summary> 广告事件注册 </summary>
    /// <param name="type">广告类型.</param>
    /// <param name="callBack">调用方法</param>
    public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Assignment replaces any earlier callback for this type rather than combining with it.
        this.actions[(int)type] = callBack;
        Ad1Func(type);
    }
    private static string objName="AndroidObj";
    private static string gameVideo1="GameVideo1";
    private static string chaPing="ChaPing";
    /*
    *视频广告1
    */
    private void Ad1Func(AndroidToolEnum i = AndroidToolEnum.None)
    {
        Debug.Log(string.Format("视频广告{0}",i));
        // The type goes out as its integer text; for example, locklevel sends "1" to GameVideo1.
        jo.Call(gameVideo1,((int)i).ToString());
    }
    /*
    *插屏广告
    */
    public void Ad2Func()
    {
        Debug.Log("插屏广告");
        jo.Call(chaPing);
    }
    /*
    *客服
    */
    public void KeFu()
    {
        Debug.Log("Kefu");
        jo.Call("KeFu");
    }
    /*
    *更多游戏
    */
    public void MoreGame()
    {
        Debug.Log("MoreGame");
        jo.Call("MoreGame");
    }
    /*
    *退出
    */
    public void ExitGame()
    {
        Debug.Log("ExitGame");
        jo.Call("ExitGame");
    }
    /// <summary> 广告事件（成功）回调 </summary>
    /// <remarks>非手动调用</remarks>
    /// <param name="iStr">广告类型.</param>
    private void AdSuccessCallBack(string iStr = "0")
    {
        // "1" selects the locklevel slot. Text that is not a number makes int.Parse throw. A
        // number with no enum slot throws on the dictionary lookup.
        int i = int.Parse(iStr);
        // 广告类型存在回调方法
        if (actions[i] == null)
        {
            // Reached when no callback is stored for the type, for example after RemoveEvent has
            // cleared it.
            throw new System.Exception(string.Format("此委托没有数据{0}", (AndroidToolEnum)i));
        }
        ((AdCallBack)actions[i])();
    }
    
    private string evaluating="EVALUATING";
    /// <summary> 广告事件注销 </summary>
    /// <param name="type">广告类型.</param>
    /// <param name="callBack">调用方法</param>
    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // With one stored callback, Delegate.Remove returns null, so a later success callback for
        // this type throws.
        actions[(int)type] = System.Delegate.Remove(actions[(int)type], callBack);
    }
}

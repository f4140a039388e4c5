/*
 * Bridges the game and the Android side. Its public instance methods take string messages: a JSON
 * user record, a "curr,max" volume pair and a request to hide the loading UI. Its static methods
 * call named Java methods on the current Unity activity to show interstitial, banner and reward
 * ads. Both Start and OnSYTATRODataRecevied dispatch GAME_START through CMsgDispatcher. The
 * interstitial and reward methods show a loading UI and queue its destruction 5 seconds later.
 */
using DrareRo;
using UnityEngine;

public class VJNIObject : MonoBehaviour  , IMsgSender
{
    // Start is called before the first frame update
    void Start()
    {
        // Keeps this object alive across scene changes, so its receiving methods stay available
        // for the whole session.
        DontDestroyOnLoad(this.gameObject);
        //启动游戏唯一消息 
        CMsgDispatcher.DispatchMessage( this , ECustomMessageType.GAME_START );
       
    }

    //收到安卓传来的数据
    public void OnSYTATRODataRecevied( string SYTATROData )
    {
        Debug.Log(string.Format("Recevied SYTATRO Data={0}", SYTATROData));
        // JsonUtility only fills fields whose names match the JSON keys; keys absent from the
        // string leave those fields at their defaults.
        SYTATRODataInfo dataInfo = JsonUtility.FromJson<SYTATRODataInfo>(SYTATROData);

        Debug.Log(string.Format("session_id={0}", dataInfo.session_id));
        Debug.Log(string.Format("user_id={0}", dataInfo.user_id));
        Debug.Log(string.Format("user_name={0}", dataInfo.user_name));
        Debug.Log(string.Format("user_sex={0}", dataInfo.user_sex));
        Debug.Log(string.Format("user_icon={0}", dataInfo.user_icon));
        Debug.Log(string.Format("user_grade={0}", dataInfo.user_grade));
        Debug.Log(string.Format("score={0}", dataInfo.score));
        Debug.Log(string.Format("vip_grade={0}", dataInfo.vip_grade));
        Debug.Log(string.Format("local={0}", dataInfo.local));
        Debug.Log(string.Format("localID={0}", dataInfo.localID));
        // The record is stored on the user data singleton before GAME_START is dispatched, so
        // handlers of that message can already read it.
        CUserData.Instance.SYTATROData = dataInfo;

        //启动游戏唯一消息 
        CMsgDispatcher.DispatchMessage(this, ECustomMessageType.GAME_START );
    }
    //监听语音大小改变
    public void OnVoiceVolumeChange( string volume )
    {
        // Expects two comma-separated integers, e.g. "30,100" gives curr 30, max 100 and ratio
        // 0.3; int.Parse throws on anything else.
        string[] volumes = volume.Split(',');
        int curr = int.Parse(volumes[0]);
        int max = int.Parse(volumes[1]);

        // The float cast keeps the fraction; with max 0 the float division gives infinity or NaN
        // instead of throwing.
        float ratio = (float)curr / max;

        CLOG.I("the curr volume = {0}/{1} ratio={2}", volumes[0], volumes[1], ratio);
    }
    //禁用谷歌广告界面
    public void DisableGoogleLoading( string param )
    {
        VUI_Loading.Hide();
    }
    public  void AdRelife()
    {
        VPlayer.Instance.Relife();
    }
    //显示插屏广告
    public static void ShowInsert()
    {
        VUI_Loading.Show( "广告加载中..."); 
        //一定要关闭（避免异常情况下 谷歌广告 一直不关闭界面被卡住了 ） 
        CSingletonMono<CCoroutineManager>.Instance.DelayToDo(5f, delegate ()
        {
            CUIBase<VUI_Loading>.DestroyUI();
        });

        //广告显示出来 
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"); //主线程是activity

        // The string must match the name of a method defined on the Android activity.
        curActivity.Call("ShowInsertAD");
    } 

    //显示横幅广告
    public static void ShowBanner()
    {
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"); //主线程是activity

        curActivity.Call("ShowBannerAD");
    }
    //显示激励广告
    public static void ShowJili() 
    {
        VUI_Loading.Show("广告加载中...");
        //一定要关闭（避免异常情况下 谷歌广告 一直不关闭界面被卡住了 ） 
        CSingletonMono<CCoroutineManager>.Instance.DelayToDo(5f, delegate ()
        {
            CUIBase<VUI_Loading>.DestroyUI();
        });

        //广告显示出来 
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = unity.GetStatic<AndroidJavaObject>("currentActivity"); //主线程是activity

        curActivity.Call("ShowJiliAD");
    }
}

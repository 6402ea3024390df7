using UnityEngine;
using Umeng;

/// <summary>
/// Singleton analytics helper; it survives scene loads so pause, resume and quit callbacks keep
/// reaching the service for the whole session.
/// </summary>
public class UmengManager : MonoBehaviour
{
    public static UmengManager _Ins;

    static string appkey;

    public int MaJia_Num;
    void Awake()
    {
        // Last instance to wake wins; a second copy in a later scene replaces the reference
        // without destroying the first.
        _Ins = this;
        DontDestroyOnLoad(transform.gameObject);
    }
    // Use this for initialization
    void Start()
    {
        // 设置友盟后台申请得到的appkey
        appkey = "YOUR_UMENG_APPKEY";
        // Start and InitGame both start the service with the same key and channel, so calling
        // InitGame after Start starts it twice.
        Analytics.StartWithAppKeyAndChannelId(appkey, "App Store");
        Umeng.Analytics.SetLogEnabled(false);
    }
    public void InitGame()
    {
        // 设置友盟后台申请得到的appkey
        appkey = "YOUR_UMENG_APPKEY";
        Analytics.StartWithAppKeyAndChannelId(appkey, "App Store");
        Umeng.Analytics.SetLogEnabled(false);

    }
    void OnApplicationPause(bool isPause)
    {
        // Pause and resume must stay paired so session time excludes time spent in the background.
        if (isPause)
            Umeng.Analytics.onPause();
        else
            Umeng.Analytics.onResume();
    }
    void OnApplicationQuit()
    {
        Umeng.Analytics.onKillProcess();
    }



    //自定义事件/统计篮子次数相关事件/
    /// <summary>
    ///开始篮子事件
    /// </summary>
    /// <param name="BasketType">篮子类型</param>
    public void StartSpecialBasket(string BasketType)
    {
        // The hoop type is reported as a level name; start, fail and finish need the same type to
        // be matched as one attempt.
        Umeng.GA.StartLevel(BasketType);
    }
    /// <summary>
    ///失败篮子事件
    /// </summary>
    /// <param name="BasketType">篮子类型</param>
    public void FailSpecialBasket(string BasketType)
    {
        Umeng.GA.FailLevel(BasketType);
    }
    /// <summary>
    ///完成篮子事件
    /// </summary>
    /// <param name="BasketType">篮子类型</param>
    public void FinishSpecialBasket(string BasketType)
    {
        Umeng.GA.FinishLevel(BasketType);
    }

    //设置用户等级
    public void setPlayerLevel(int LevelID)
    {
        Umeng.GA.SetUserLevel(LevelID);
    }
}

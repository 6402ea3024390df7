// Stand-in for the ad service's wrapper: a banner and an interstitial print a line; a rewarded video
// prints a line and, a little later in game time, reports the video watched through ADS_Finish, or
// ADS_Failed when a test has set Fail.
using UnityEngine;

public class admobdemo : MonoBehaviour
{
    public delegate void AdResult();
    public static admobdemo instance;
    public static AdResult ADS_Finish;
    public static AdResult ADS_Failed;
    /// <summary>Set by a test to make the next rewarded videos fail.</summary>
    public static bool Fail;

    void Awake()
    {
        instance = this;
    }

    public void showBannerAD()
    {
        EngineHost.Print("ad: banner");
    }

    public void ShowAdInsice()
    {
        EngineHost.Print("ad: interstitial");
    }

    public static void ShowRewardADSVideo()
    {
        EngineHost.Print("ad: rewarded video");
        instance.Invoke("Report", 1f);
    }

    void Report()
    {
        var report = Fail ? ADS_Failed : ADS_Finish;
        if (report != null)
        {
            report();
        }
    }
}

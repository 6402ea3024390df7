// Stand-in for the Umeng analytics SDK: every call prints one line with its arguments, as the event
// that the service would receive.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => EngineHost.Print($"umeng: start {appKey} {channelId}");
        public static void SetLogEnabled(bool value) => EngineHost.Print($"umeng: log {value}");
        public static void onPause() => EngineHost.Print("umeng: pause");
        public static void onResume() => EngineHost.Print("umeng: resume");
        public static void onKillProcess() => EngineHost.Print("umeng: kill process");
    }

    public static class GA
    {
        public static void StartLevel(string level) => EngineHost.Print($"umeng: start level {level}");
        public static void FailLevel(string level) => EngineHost.Print($"umeng: fail level {level}");
        public static void FinishLevel(string level) => EngineHost.Print($"umeng: finish level {level}");
        public static void SetUserLevel(int level) => EngineHost.Print($"umeng: user level {level}");
    }
}

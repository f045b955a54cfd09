// Stand-in for the AppLovin ad SDK plug-in: it shows no ad. It prints each call, remembers whether
// an interstitial is preloaded, and sends its events to the listener object by SendMessage
// ("onAppLovinEventReceived"), as the SDK does: a shown interstitial is displayed and closed at once.
using UnityEngine;

public static class AppLovin
{
    static string listener;
    static bool preloaded;

    internal static void Reset() { listener = null; preloaded = false; }

    static void Event(string name)
    {
        GameObject target = listener == null ? null : GameObject.Find(listener);
        if (target) target.SendMessage("onAppLovinEventReceived", name, SendMessageOptions.DontRequireReceiver);
    }

    public static void InitializeSdk() { Engine.Print("ad: InitializeSdk"); }

    public static void SetUnityAdListener(string gameObjectName)
    {
        Engine.Print("ad: SetUnityAdListener " + gameObjectName);
        listener = gameObjectName;
    }

    public static void PreloadInterstitial()
    {
        Engine.Print("ad: PreloadInterstitial");
        preloaded = true;
        Event("LOADEDINTER");
    }

    public static bool HasPreloadedInterstitial() { return preloaded; }

    public static void ShowInterstitial()
    {
        Engine.Print("ad: ShowInterstitial");
        if (!preloaded) { Event("LOADINTERFAILED"); return; }
        preloaded = false;
        Event("DISPLAYEDINTER");
        Event("HIDDENINTER");
    }

    public static void ShowAd(float x, float y) { Engine.Print("ad: ShowAd banner"); }
    public static void HideAd() { Engine.Print("ad: HideAd"); }
}

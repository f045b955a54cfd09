// Stand-in for the EasyTTSUtil text-to-speech plug-in: nothing is heard; each sentence it is
// given to say is printed.
using UnityEngine;

public static class EasyTTSUtil
{
    public static void Initialize(string language) { Engine.Print("tts: " + language); }
    public static void SpeechAdd(string text) { Engine.Print("say: " + text); }
    public static void StopSpeech() { }
    public static void Stop() { }
}

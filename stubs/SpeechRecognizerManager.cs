// Stand-in for the SpeechRecognizerManager speech-recognition plug-in: no microphone is heard. It
// listens when asked, and the Host's "hear" hands the text to the listener object's
// OnSpeechResults, as the recognizer would.
using UnityEngine;

public class SpeechRecognizerManager
{
    static SpeechRecognizerManager listening;
    readonly string listener;

    public SpeechRecognizerManager(string gameObjectName) { listener = gameObjectName; }

    internal static void Reset() { listening = null; }

    public void StartListening(int maxResults, string language)
    {
        listening = this;
        Engine.Print("speech: listening");
    }

    public void StopListening() { if (listening == this) listening = null; }
    public void CancelListening() { if (listening == this) listening = null; }
    public void Release() { StopListening(); }

    /// <summary>What the recognizer heard; alternatives are separated by "/::/".</summary>
    public static void Hear(string text)
    {
        if (listening == null) { Engine.Print("speech: not listening"); return; }
        GameObject target = GameObject.Find(listening.listener);
        listening = null;
        if (target) target.SendMessage("OnSpeechResults", text);
    }
}

/*
 * Covers the main room's talking: typed phrases and their replies, speech recognition through the
 * microphone button, and the eyes echo that records and plays back the microphone. The tests pass
 * time with wait steps to reach the timed limits of listening, quitting and recording. Speech
 * results and speech events are fed in through hear and send steps.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class TalkTests : Play
    {
        [Fact]
        public void TypedPhrasesAreAnsweredAndTheFieldCleared()
        {
            EnterMainRoom("wait 1", "type Frase Hello there", "press BotonHablaPulsado");
            // Each reply is expected twice in the output. The mouth animation plays on layer 1,
            // and the input field is cleared after sending.
            Assert.Equal(2, Count("say: Hello! I am so happy to see you."));
            Assert.Equal("Mueveboca", Get<Animator>("unitychan").State(1));
            Assert.Equal("", Get<InputField>("Frase").text);
            Host.Run("type Frase What is your name?", "press BotonHablaPulsado");
            Assert.Equal(2, Count("say: Ana"));
            Host.Run("type Frase I like trains", "press BotonHablaPulsado");
            // A phrase with no set answer is repeated back as it was typed.
            Assert.True(Printed("say: I like trains"));
            // Goodbye quits the app after a delay of more than 4.8 and at most 5.1 seconds.
            Host.Run("type Frase Goodbye", "press BotonHablaPulsado", "wait 4.8");
            Assert.False(Engine.HasQuit);
            Host.Run("wait 0.3");
            Assert.True(Engine.HasQuit);
        }

        [Fact]
        public void HeardPlayOpensTheGamesPanel()
        {
            EnterMainRoom("press BotonMicro", "wait 0.2");
            Assert.True(Find("GrabandoImg").activeSelf);
            // The /::/ separator passes two alternative results. The log lists them on separate
            // lines, and play opens the games panel.
            Host.Run("hear let us play/::/lettuce pay");
            Assert.False(Find("GrabandoImg").activeSelf);
            Assert.True(Printed("log: Speech results:   let us play\n lettuce pay"));
            Assert.True(Printed("say: Yes, let us play!") && Printed("say: Choose a game."));
            Assert.True(Find("PanelJuegos").activeSelf);
            // Once a result has arrived, listening has stopped, so later speech is not taken.
            Host.Run("hear hello");
            Assert.True(Printed("speech: not listening"));
        }

        [Fact]
        public void ListeningStopsAfterFiveSecondsOrWhenStopped()
        {
            // Listening ends by itself within 5.3 seconds of pressing the microphone button.
            EnterMainRoom("press BotonMicro", "wait 5.3", "hear hello");
            Assert.True(Printed("speech: not listening"));
            Assert.False(Find("GrabandoImg").activeSelf);
            Host.Run("press BotonMicro", "wait 0.2", "press BotonStopMicro", "hear hello");
            Assert.Equal(2, Count("speech: not listening"));
            // Event -2 and error 6 are passed straight to the handlers to check their log lines.
            Host.Run("send Interface OnSpeechEvent -2", "send Interface OnSpeechError 6");
            Assert.True(Printed("log: User started speaking") && Printed("log: No speech input."));
        }

        [Fact]
        public void MicrophoneEchoMutesRecordsTalksAndRestoresTheMute()
        {
            // While recording, both background music and Interface are muted and playback volume
            // drops to 0.05.
            EnterMainRoom("press PulsaBotonOjos", "press Graba", "wait 0.3");
            Assert.True(Get<AudioSource>("MusicaFondo").mute && Get<AudioSource>("Interface").mute);
            Assert.True(Find("GrabandoImg").activeSelf);
            Assert.True(Microphone.IsRecording(Microphone.devices[0]));
            Assert.Equal(0.05f, Get<AudioSource>("microgameobject").volume);
            // Three seconds after the second Graba press, the clip plays back at full volume. It
            // was recorded only once, on the phone microphone.
            Host.Run("press Graba", "wait 3");
            Assert.Equal(1, Count("microphone: recording on Phone microphone"));
            Assert.Equal(1f, Get<AudioSource>("microgameobject").volume);
            Host.Run("wait 1");
            Assert.False(Find("GrabandoImg").activeSelf);
            Host.Run("wait 3");
            Assert.False(Microphone.IsRecording(Microphone.devices[0]));
            // Recording has stopped by now. Interface is unmuted but the music stays muted, and
            // the camera field of view is 13 until one more second brings it back to 40.
            Assert.True(Get<AudioSource>("MusicaFondo").mute);
            Assert.False(Get<AudioSource>("Interface").mute);
            Assert.Equal(13, Camera.main.fieldOfView);
            Host.Run("wait 1");
            Assert.Equal(40, Camera.main.fieldOfView);
        }
    }
}

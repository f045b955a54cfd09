using UnityEngine;

namespace UnityChan
{
	// MusicStarter
	//
	// It is a processing which starts a music in the scene.
	public class MusicStarter : MonoBehaviour
	{
		//AudioSource to start.
		public AudioSource refAudioSource;
		

	
		// Use this for initialization
		private void Start()
		{
			if (refAudioSource) 
			{
				// Held paused so the music starts only on the "play" cue.
				refAudioSource.Pause ();				
			}
		}
		
		
		// Called from Event in a demo scene
		public void OnCallMusicPlay (string str) { 
			if(str == "play"){
				if (refAudioSource) 
				{
					refAudioSource.Play ();				
				}
			}else if (str=="stop"){
				// Needs an "Interface" object with salabaile; it is told before the audio stops.
				GameObject.Find("Interface").GetComponent<salabaile>().Final();
				if (refAudioSource) 
				{
					refAudioSource.Stop ();				
				}
			}
			
		}		

		
	}
}

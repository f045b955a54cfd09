/*
 * Drives a character's facial expressions and a chewing sequence through its Animator. Most face
 * calls set layer 1's weight to full through the shared field current, and Update then fades that
 * weight toward zero. A chewing call pauses the fade for two seconds while a coroutine cycles
 * mouth clips and unmutes a sound object. The clip array is indexed directly, so the calls that
 * use fixed slots need at least ten entries.
 */
using UnityEngine;
using System.Collections;

public class FaceUpdate : MonoBehaviour
{
	public AnimationClip[] animations ;										//	顔で再生するAnimation Clipリスト.
	private Animator anim ;																//	アニメータービューを参照するための変数.
	public float delayWeight ;															//	表情違いのブレンディングレイヤー用スピード.
	/// <summary>
	/// Static, so every instance shares one position in the clip cycle.
	/// </summary>
	private static int cual ;	
	/// <summary>
	/// Time.time when chewing began, or 0 when no chew hold is active.
	/// </summary>
	private float comiendo;
		
	//Audio donde se guardan los clips
	public AudioClip RuidoMastica;
	public bool isKeepFace;
	/// <summary>
	/// Target weight for layer 1 that Update applies and decays.
	/// </summary>
	private float current ;
	
	// トグル切り替えで表情別けする為のメソッド
	
	public void Salta()
	{
	// Clearing this lets Update resume fading layer 1 at once.
	comiendo = 0;
		anim.SetLayerWeight(0,1);
				anim.CrossFade("JUMP01", 0.2f);
		
		}
	public void Escucha()
	{
		anim.SetLayerWeight(1,1);
		current = 1f;
		anim.CrossFade("eye_close@unitychan", 0.3f);
		
		}
		
		
	public void Mastica()
	{
		if(GameObject.Find("RUIDOCOME"))
		GameObject.Find("RUIDOCOME").GetComponent<AudioSource>().mute= false;
		// The coroutine runs up to its first wait before comiendo is set, so Update sees the hold
		// from the next frame.
		StartCoroutine(Masticando());
		comiendo = Time.time;
		
		}
	 IEnumerator Masticando()
	{
		anim.SetLayerWeight(1,1);
		
		// Alternates clips 4 and 9 three times, then 2 and 9, one step per 0.2 s, about 1.6 s in
		// all.
		anim.CrossFade(animations[4].name, 0.2f);
		
		
		yield return new WaitForSeconds(0.2f);
		anim.CrossFade(animations[9].name, 0.2f);
	yield return new WaitForSeconds(0.2f);
		anim.CrossFade(animations[4].name, 0.2f);
		yield return new WaitForSeconds(0.2f);
		anim.CrossFade(animations[9].name, 0.2f);
		
		yield return new WaitForSeconds(0.2f);
		anim.CrossFade(animations[4].name, 0.2f);
		yield return new WaitForSeconds(0.2f);
		anim.CrossFade(animations[9].name, 0.2f);
		
		yield return new WaitForSeconds(0.2f);
		anim.CrossFade(animations[2].name, 0.2f);
		yield return new WaitForSeconds(0.2f);
		anim.CrossFade(animations[9].name, 0.2f);
		yield return new WaitForSeconds(0.2f);
		if(GameObject.Find("RUIDOCOME"))
		GameObject.Find("RUIDOCOME").GetComponent<AudioSource>().mute= true;
		StopCoroutine(Masticando());
		}
	

	void Start ()
	{
		anim = GetComponent<Animator>() ;
		
		cual = 0 ;
	}
	
	public void AbreBocaCome()
	{
		anim.SetLayerWeight(1,1);
		anim.CrossFade(animations[1].name, 0);
		current = 1f;
	}
	
	public void Siguiente()
	{
		// Plays the current slot before advancing, so with three clips the calls play 0, 1, 2, 0.
		anim.CrossFade(animations[cual].name, 0);
		cual++;
	if(cual >= animations.Length)
cual = 0;
		current = 1f;
	}
	public void Enfadada()
	{
		anim.CrossFade(animations[0].name, 0);
		current = 1f;
		// Resets the cycle, so the next Siguiente plays clip 0 again.
		cual = 0;
	}
	public void Reposo()
	{
		anim.CrossFade(animations[9].name, 0);
		// Starts the fade from 0.2 instead of full weight.
		current = 0.2f;
	}
	
	void Update()
	{
	if(comiendo > 0)
	{
		// Holds layer 1 until two seconds after chewing began, then applies current once.
		if(Time.time - comiendo > 2)
		{
			comiendo = 0;
			anim.SetLayerWeight(1, current);
		}
	}
	else{
		// Eases toward zero; with delayWeight 1 and a 0.02 s frame, 1 becomes 0.98.
		current = Mathf.Lerp(current, 0, delayWeight * Time.deltaTime);
		anim.SetLayerWeight(1, current);
	}
	}


	public void OnCallChangeFace (string str)																		//	顔の表情を変更.
	{
		int a = 0;
		foreach( AnimationClip animationClip in animations)
		{
			if(str == animationClip.name)
			{
				//	AnimationClipの名前が一致したら
				ChangeFace(str);
				break;
			}else{
				// Counts mismatches; with three clips and no match, a reaches 2 on the last clip
				// and the default face is used. An empty array changes nothing.
				if(a < animations.Length - 1)
					a++;
				else{
				//	AnimationClipを見つけらなかったら、表情を消す.
				str = "default@unitychan";
				ChangeFace(str);
				}
			}
		}
	}

		public void NewEvent(int n)
		{
			// Passes the event number to the salabaile component on the object named Interface.
			GameObject.Find("Interface").GetComponent<salabaile>().RecibeEvento(n);
		}
public void onSacaBola(int n)
		{
					GameObject.Find("Interface").GetComponent<salabaile>().RecibeEvento(n);
	
		}

	private void ChangeFace (string str)																					//	表情を変更.
	{
		isKeepFace = true ;
		current = 1f ;
		anim.CrossFade(str, 0);
	}

}

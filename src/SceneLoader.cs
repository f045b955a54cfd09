/*
 * Draws an on-screen box with Next and Back buttons that cycle through the build's scenes. Both
 * directions wrap around and skip index 0, so only scenes 1 to levelCount-1 are visited.
 */
using UnityEngine;

public class SceneLoader : MonoBehaviour
{
	void OnGUI()
	{
		GUI.Box(new Rect(10,Screen.height - 100,100,90), "Change Scene");
	          
		if(GUI.Button(new Rect(20,Screen.height - 70,80,20), "Next"))
		{
			LoadNextScene();
		}
	          
		if(GUI.Button(new Rect(20,Screen.height - 40,80,20), "Back"))
		{
			LoadPreScene();
		}
	}

	void LoadPreScene()
	{
		int currentIndex = Application.loadedLevel - 1;
	    // Going back from scene 1 gives 0, which wraps to the last scene instead.
	    if(currentIndex < 1){
	        currentIndex = Application.levelCount - 1;
	    }
		Application.LoadLevel(currentIndex);
	}
	
	void LoadNextScene()
	{
		int currentIndex = Application.loadedLevel + 1;
	    // Going forward from the last scene, say 4 of 5, wraps to scene 1.
	    if(currentIndex >= Application.levelCount){
	       currentIndex = 1;
	    }
		Application.LoadLevel(currentIndex);
	}
}

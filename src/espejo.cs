using UnityEngine;

public class espejo : MonoBehaviour {
	
	private static Texture2D RenderedTexture;
	
	// Use this for initialization
	void Start () {


		// Size must match the ReadPixels rectangle in OnPostRender.
		RenderedTexture=new Texture2D(400,300);
			Mat.mainTexture = RenderedTexture;
	}
	
	public Material Mat;
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnPostRender()
	{
		// Copies the bottom-left 400x300 region of the frame just rendered into the mirror
		// material's texture.
		RenderedTexture.ReadPixels(new Rect(0, 0, 400,300), 0, 0);
		RenderedTexture.Apply();
		

		
		
		
	}
	
	
}

/*
 * Cycles this renderer's material through the anim textures at fps frames per second, counted down
 * in FixedUpdate, and wraps to index 0 after the last texture.
 */
using UnityEngine;

public class TextureAnim : MonoBehaviour {
	
	public Texture[] anim;
	public int fps;
	private int textureCount;
	private float changeTime;
	private int index;
	private Material mainColor;
	
	void Start () {
		textureCount = anim.Length;
		// An fps of 0 gives an infinite float interval, so the texture never changes.
		changeTime = 1f / fps;
		mainColor = GetComponent<MeshRenderer>().material;
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void FixedUpdate(){
		changeTime -= Time.deltaTime;
		
		if(changeTime < 0){
			
			index ++;
			
			if(index >= textureCount){
				index = 0;
			}
			
			mainColor.mainTexture = anim[index];
			changeTime = 1f / fps;
		}
	}
}

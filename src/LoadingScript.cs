/*
 * Scales the stored bar position and size with general.Utils, then asynchronously loads the scene
 * named by PlayerPrefs NextScene. While that load exists, OnGUI draws the empty bar centred on x,
 * y and overlays the full texture, clipped to the completed fraction.
 */
using UnityEngine;
using System.Collections;

public class LoadingScript : MonoBehaviour
{
	private int blockNum;
	//loading gui
	public Texture2D emptyProgressBar;
	public Texture2D fullProgressBar;
	public float x, y, width, height;
	private AsyncOperation async = null;
	void Start()
	{
		Debug.Log("into kd add LoadingScript Start");
		
		x = general.Utils.getX(x);
		y = general.Utils.getY(y);
		width = general.Utils.getX(width);
		height = general.Utils.getY(height);  
		SyncLoadLevel(PlayerPrefs.GetString("NextScene"));
	}
	
	void OnGUI()
	{
		if(async != null)
		{
			GUI.DrawTexture(new Rect(x-width/2, y-height/2, width, height), emptyProgressBar);
			// The group clips the full texture: with width 400 and progress 0.5, only the left 200
			// pixels show.
			GUI.BeginGroup (new Rect (x-width/2, y-height/2, width*async.progress, height));
			GUI.DrawTexture(new Rect(0,0, width, height), fullProgressBar);
			GUI.EndGroup ();
		}
	}
	
	public void SyncLoadLevel(string levelName)
	{
		async= Application.LoadLevelAsync(levelName);
		StartCoroutine(Load());
	}
	
	IEnumerator Load()
	{
		yield return async;
	}
	
	IEnumerator replaceScene()
	{
		yield return new WaitForSeconds(1.5f);
		print("Replace Scene");
		Application.LoadLevel("MainMenu");
	}
	
	IEnumerator animateLoadingBlocks () 
	{
		float waitTime = 1.0f;
		Transform blockTr = transform.GetChild(blockNum);
		Hashtable tweenArgs = new Hashtable();
		tweenArgs.Add ("x", 1.4); 
		tweenArgs.Add ("y", 1.4);
		tweenArgs.Add ("time", waitTime);
		
		// blockNum cycles 0, 1, 2, 0, and the coroutine restarts itself every half waitTime, that
		// is every 0.5 seconds.
		if(blockNum == 2)
		{
			blockNum = 0;
		}
		else
		{
			blockNum++;
		}
		
		yield return new WaitForSeconds(waitTime/2);
		StartCoroutine("animateLoadingBlocks");
	}
}

/*
 * Start makes a white, centered label under this object with the built-in Arial font, then loads
 * the scene at build index 1 at once. The other methods print the scene hierarchy to the log. They
 * list components, walk children and parents recursively and list Text labels. OnLoadTexture is a
 * coroutine that loads an image from streaming assets into this object's Image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SplashVideo : MonoBehaviour
{
	public bool vitalSplash;
	public bool pelderixSplash;
	public bool titanSplash;
	public bool whiplashSplash;
	public bool bribeVelSplash;
	public bool BigWave;

	// Use this for initialization
	void Start ()
	{
		Debug.Log("lordetec--SplashVideo--Start:" + gameObject.name);
		GameObject text = new GameObject();
		text.AddComponent<Text>().font= Resources.GetBuiltinResource(typeof(Font), "Arial.ttf") as Font;
		// Setting transform.parent keeps the world position, so the local position, scale and
		// rotation are reset below.
		text.transform.parent = transform;
		
		text.GetComponent<RectTransform>().sizeDelta = new Vector2(300,100);
		text.transform.name = "Text";
		text.GetComponent<Text>().text = "加载中";
		text.GetComponent<Text>().color = Color.white;
		text.GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
		text.GetComponent<Text>().fontSize = 15;
		text.transform.localPosition = Vector3.zero;
		text.transform.localScale = Vector3.one;
		text.transform.localRotation = Quaternion.identity;
		// LoadScene by build index replaces this scene, so the label stays on screen only until
		// the next scene finishes loading.
		SceneManager.LoadScene(1);
	}

	public void ForeachAllComponent(Transform obj)
	{
		Component[] components = obj.GetComponents<Component>();
		for (int j = 0; j < components.Length; j++) {
			print (obj.name + "对象的组件是：" + components[j].GetType());
		}
	}
	
	void OnShowChild(Transform parent){
		for (int i = 0; i < parent.childCount; i++) {
			Debug.Log("父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
			ForeachAllComponent(parent.GetChild(i));
			// This recursion goes depth first: each child is logged with its components, then its
			// own subtree, before the next sibling.
			OnShowChild(parent.GetChild(i));
		}
	}

	void OnShowText(Transform parent){
		// GetComponentsInChildren also searches the parent itself and, by default, only active
		// objects.
		Text[] labels = parent.transform.GetComponentsInChildren<Text>(); //当然也有GetComponentsInParent方法。
		for (int k = 0; k < labels.Length; k++) {
			Debug.Log("字体父对象的名字是：" + labels[k].transform.parent.name + "字体的名字是：" + labels[k].transform.name + "字体是" + labels[k].text);
		}
	}

	void OnFindParent(Transform child)
	{
		if(child.transform.parent!=null)
		{
			Debug.Log("find父对象是：" + child.transform.parent.name);
			ForeachAllComponent(child.transform.parent);
			// The recursion climbs one level per call and stops at the root, whose parent is null.
			OnFindParent(child.transform.parent);
		}
	}


	IEnumerator OnLoadTexture()
	{
		string path = Application.streamingAssetsPath+"/StreamingAssets/PELDERIX.png";  
		WWW www = new WWW(path);  
		Debug.Log("sasa路径是"+path);
		// The coroutine waits here until the request has finished, whether it succeeded or failed.
		yield return www;  
		if (www.isDone && www.error == null)  
		{  
			//将图片赋值给texture  
			Texture2D texture =  www.texture;  
			// The rect covers the whole texture, and a pivot of (0.5, 0.5) centers the sprite.
			Sprite sprite = Sprite.Create(texture,new Rect(0,0,texture.width,texture.height),new Vector2(.5f,.5f));
			Debug.Log("sasa图片成功");
			if(GetComponent<Image>() != null)
			{
				Debug.Log("lordetec--log图片不为空");
				GetComponent<Image>().sprite = sprite;
			}
		}  
		else  
		{  
			Debug.Log("lordetec--资源加载失败");
		}  
		// The request is disposed on both paths once its result has been used.
		www.Dispose();
	}
}

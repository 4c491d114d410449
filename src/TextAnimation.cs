/*
 * Types the string arr into MyText one character every 0.1 seconds after any existing text,
 * playing the attached AudioSource quietly for each character.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TouchScript.Behaviors;

public class TextAnimation : MonoBehaviour {

	public string arr;
	public Text MyText;

	// Use this for initialization
	void Start () {
		StartCoroutine(StartTextAnimation());
		GetComponent<AudioSource>().volume=0.1f;

	}
	
	IEnumerator StartTextAnimation () {
		for(int i=0;i<arr.Length;i++){
			MyText.text = MyText.text+arr[i];
			GetComponent<AudioSource>().Play();
			yield return new WaitForSeconds(0.1f);
		}
	}
	void Update () {
	
	}
}

/*
 * Ends the level as a loss when this object's trigger meets a collider tagged "hurdle", then plays
 * objectDrop's sound.
 */
using System;
using UnityEngine;

public class ObjectDropScript : MonoBehaviour
{
	public GameObject objectDrop;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.GetComponent<Collider>().tag.Equals("hurdle"))
		{
			print("in the tag of hurdle ");
			// The isGameComplete check keeps a finished game from being ended a second time.
			if(!GameObject.FindObjectOfType<GameplayScript>().isGameComplete)
			{
				LevelComplete();
				objectDrop.GetComponent<AudioSource> ().Play ();
				
			}
			
		}
		
	}
	
	void LevelComplete()
	{
		// The flag is set before GameOver so that other scripts reading isGameComplete see the
		// game as already finished.
		GameObject.FindObjectOfType<GameplayScript> ().isGameComplete = true;
		GameObject.FindObjectOfType<GameplayScript>().GameOver();
		print("game over is here ");
		Destroy(gameObject);
	}


}

/*
 * On a stone's first hit on a "Car"-tagged object, freezes the car, spawns an explosion and a
 * sound, then shows game over two seconds later.
 */
using UnityEngine;

public class StoneHit : MonoBehaviour {
	public Transform explosion;
	/// <summary>
	/// Static, so one explosion silences every stone until a Start resets it.
	/// </summary>
	private static bool isExplode;
	private static GameObject Car;
	// Use this for initialization
	void Start()
	{
		isExplode = false;
	}
	
	// Update is called once per frame
	void Update()
	{

	}
	
	void OnCollisionEnter(Collision other)
	{
		if (other.collider.tag.Equals("Car") && !isExplode)
		{
			Car=other.gameObject;
			MakeExplosion();
		}
	}
	void MakeExplosion () {
		isExplode = true;
		Car.GetComponent<Rigidbody>().isKinematic = true;
		Instantiate(explosion, Car.transform.position, Car.transform.rotation);
		GameObject.Find("ExplosionSound").GetComponent<AudioSource>().Play();
		Invoke("ShowGameover", 2f);
	}

	void ShowGameover()
	{
		FindObjectOfType<GameplayScript>().ShowGameOverDialog();
	}
}

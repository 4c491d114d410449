/*
 * Ends the game when a Bus or Car enters this trigger. It spawns a splash at the vehicle, stops
 * camera following through GameplayScript, and shows the game-over dialog two seconds later.
 * isGameOver makes this happen at most once per instance.
 */
using UnityEngine;

public class CollisiionDetection : MonoBehaviour
{
    public GameObject WaterSplash;
    bool isGameOver;
    // Use this for initialization
    void Start()
    {
        isGameOver = false;
    }

    // Update is called once per frame
    void Update()
    {
      
    }
    private void OnTriggerEnter(Collider other)
    {

        if (other.GetComponent<Collider>().tag.Equals("Bus") || other.GetComponent<Collider>().tag.Equals("Car"))
        {
            if (!isGameOver)
            {
                Instantiate(WaterSplash, other.transform.position, Quaternion.identity);
                FindObjectOfType<GameplayScript>().SendMessage("disableSmoothFollow");
                isGameOver = true;
                Invoke("ShowGameover", 2);
            }
        }



    }
    void ShowGameover()
    {
        FindObjectOfType<GameplayScript>().ShowGameOverDialog();
    }
}

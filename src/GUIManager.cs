/*
 * Draws the minimap render texture through a material as a 256-pixel square near the bottom-right
 * corner, on repaint events only.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour
{

	public RenderTexture miniMapRenderTexture;
	public Material MiniMapMaterial;

    /// <summary>
    /// Moves the square 10 pixels right and down; at width 1920, x is 1674 and its right edge 1930.
    /// </summary>
    float offset = 10.0f;

	// Use this for initialization
	void Start ()
	{
	}
	
	void OnGUI ()
	{
		if (Event.current.type.Equals (EventType.Repaint))
		{
		
			Graphics.DrawTexture(new Rect(Screen.width - 256 + offset,
			                              Screen.height - 256 + offset,256,
			                              256),miniMapRenderTexture, MiniMapMaterial);
		}
	}


}

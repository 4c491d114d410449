using UnityEngine;

namespace UnitySampleAssets.SceneUtils
{
    // This simple script places a target game object at the mouse positionwhen the left mouse button is clicked.
    // It casts a ray against any collider, and places the target a little off the surface of whatever is hit.
    // The target can have a script attached that performs some action, such as setting a Text.
    public class PlaceTargetWithMouse : MonoBehaviour
    {
        public GameObject setTargetOn; // optional, if set, this script will call its "SetTarget" method.        
        public float surfaceOffset = 1.5f; // place the target slightly off the surface


        private void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                // Needs a camera tagged MainCamera. Otherwise Camera.main is null.
                var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // Raycast against the location the player clicked to find out where to place the target.
                RaycastHit hit;
                // A click that hits no collider leaves the target where it was.
                if (Physics.Raycast(ray, out hit))
                {
                    // With the default offset of 1.5, a hit on flat ground at y 0 places the
                    // target at y 1.5.
                    transform.position = hit.point + hit.normal*surfaceOffset;
                    if (setTargetOn != null)
                    {
                        setTargetOn.SendMessage("SetTarget", transform);
                    }
                }

            }
        }
    }
}

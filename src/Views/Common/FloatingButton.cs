using UnityEngine;

namespace Assets.Project.Scripts.Views.Common
{
    public class FloatingButton : MonoBehaviour
    {
        private float counter;

        void Start ()
        {
        }

        void Update ()
        {
            // Wraps the counter back into about 0 to 1 so the float never grows without bound.
            if(counter > 1)
            {
                counter--;
            }

            counter += Time.deltaTime;

            // Sin and Cos take radians, so one unit of counter spans many turns.
            float rad = counter * 360f;

            var offset = new Vector3(
                Mathf.Sin(rad) * 3,
                Mathf.Cos(rad) * 3,
                0);

            // Adds the offset each frame rather than setting it, so the position drifts by up to 3
            // units per frame.
            transform.localPosition += offset;
        }
    }
}

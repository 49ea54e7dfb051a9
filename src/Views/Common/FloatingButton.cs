using UnityEngine;

namespace Assets.Project.Scripts.Views.Common
{
    public class FloatingButton : MonoBehaviour
    {
        private float counter;
        private Vector3 basePosition;

        void Start ()
        {
            basePosition = transform.localPosition;
        }

        void Update ()
        {
            // Wraps the counter back into about 0 to 1 so the float never grows without bound.
            if(counter > 1)
            {
                counter--;
            }

            counter += Time.deltaTime;

            // One unit of counter is one turn; Sin and Cos take radians.
            float rad = counter * 360f * Mathf.Deg2Rad;

            var offset = new Vector3(
                Mathf.Sin(rad) * 3,
                Mathf.Cos(rad) * 3,
                0);

            // Set from the starting place each frame, so the button circles 3 units around it.
            transform.localPosition = basePosition + offset;
        }
    }
}

/*
 * Helpers for combined renderer bounds and destruction.
 */
using UnityEngine;

namespace Assets.Project.Scripts.Views.Common
{
    public static class GameObjectExtentions 
    {
        public static GameObject CalculateBounds(this GameObject go, out Bounds size)
        {
            Renderer[] rs = go.GetComponentsInChildren<Renderer>();
            // Starting as a zero-size box at the object's position means the pivot is always
            // inside the result. With no renderers, the result is just that point.
            Bounds bounds = new Bounds(go.transform.position, Vector3.zero);

            foreach (Renderer r in rs)
            {
                bounds.Encapsulate(r.bounds);
            }
            size = bounds;
            // Returns the object so calls can chain.
            return go;
            
        }

        public static void SmartDestroy (this GameObject g)
        {
            // Unity finishes the destruction after the current frame's update, not immediately.
            GameObject.Destroy(g);
        }

    }
}

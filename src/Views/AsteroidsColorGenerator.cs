/*
 * Tints every child mesh whose material has a color property with one brightened gray when the
 * object starts.
 */
using UnityEngine;

namespace Assets.Project.Scripts.Views
{
    public class AsteroidsColorGenerator : MonoBehaviour
    {

        // Use this for initialization
        void Start()
        {    

            // Gray (0.5) times 1.3 gives about 0.65 per channel, so alpha also becomes about 0.65.
            Color color = Color.gray * 1.3f;
            MeshRenderer[] mrs = GetComponentsInChildren<MeshRenderer>();
            foreach (var mr in mrs)
                if(mr.material.HasProperty("_Color"))
                {
                    mr.material.color = color;
                }
        }
    }
}

/*
 * ScriptableObject asset holding an array of prefabs for PrefabDataModel.
 */
using UnityEngine;

namespace Assets.Project.Scripts.Model.PrefabData
{
    [System.Serializable]
    public class PrefabData : ScriptableObject
    {
        public GameObject[] prefabs;
    }
}

/*
 * Exposes the prefab array of the PrefabData asset, which the base class loads from Resources on
 * first access.
 */
using Assets.Project.Scripts.Model.Api;
using UnityEngine;

namespace Assets.Project.Scripts.Model.PrefabData
{
    public sealed class PrefabDataModel : SerializableModel<PrefabData>, IPrefabDataModel
    {
        #region Interface Implementation
        public GameObject[] Prefabs
        {
            get { return ScriptableData.prefabs; }
        }
        #endregion
    }
}

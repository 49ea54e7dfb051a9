using UnityEngine;

namespace Assets.Project.Scripts.Model.PrefabData
{
    public interface IPrefabDataModel
    {
        GameObject[] Prefabs { get; }
    }
}

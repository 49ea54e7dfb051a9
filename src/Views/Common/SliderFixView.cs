/*
 * Declares an empty edit-mode behaviour and the serializable prefab-and-width record that
 * PatternSpawner lays out.
 */
using UnityEngine;
using System;

namespace Assets.Project.Scripts.Views.Common
{
    [ExecuteInEditMode]
    public class SliderFixView : MonoBehaviour
    {

    }

    [Serializable]
    public class SpawnPattern
    {
    	public GameObject prefab;
    	public float sizeX;
    }
}

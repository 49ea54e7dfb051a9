/*
 * Defines the GameModelScriptableData asset and the serializable records it holds: garage ships,
 * game phases and session and ad thresholds, edited in the Unity inspector and loaded by
 * GameModel.
 */
using UnityEngine;

namespace Assets.Project.Scripts.Model.GameModel
{
    [System.Serializable]
    public sealed class GarageItem
    {
        public int Id;
        public Sprite ColoredImage;
        public Sprite ShadedImage;
        public int Cost;
        public GameObject Prefab;
        public string ShipName;
    }

    [System.Serializable]
    public sealed class GamePhase
    {
        public Model.GameModel.GamePhaseType PhaseType;
        /// <summary>
        /// Hidden from the inspector because GameModel.InitModel overwrites it with the phase's
        /// array index.
        /// </summary>
        [HideInInspector]
        public int Position;
        public float LevelTime;
        public GameObject BossPrefab;
        public LevelColors LevelColors;
    }

    public class GameModelScriptableData : ScriptableObject
    {
        [System.Serializable]
        public sealed class OtherData
        {
            /// <summary>
            /// ApplicationEventsView starts a new session when the app resumes after more than this
            /// many minutes.
            /// </summary>
            public float MinutesBeforeNewSession;
            public int DefeatsBeforeInterstitial;
            public int DefeatsBeforeRewardedVideo;
        }
        public GameModelScriptableData.OtherData Other;
        
        public GamePhase[] GamePhases;
        public GarageItem[] GarageItems;

        [System.Serializable]
        public sealed class LevelColorSets
        {
            public Color[] colors;
        }

        public LevelColorSets[] LevelColors;

        public bool bought;
    }
}

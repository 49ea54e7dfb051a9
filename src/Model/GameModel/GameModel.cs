/*
 * Game model bound as a singleton; after injection InitModel loads the GameModelScriptableData
 * asset, stamps each phase with its array index and makes the first phase current.
 */
using Assets.Project.Scripts.Model.Api;

namespace Assets.Project.Scripts.Model.GameModel
{
	// not serializable cos it lives longer than it's scriptable data
    public class GameModel : SerializableModel<GameModelScriptableData>, IGameModel
    {
        private readonly DynamicData dynamicData = new DynamicData();

        #region Interface Implementation
        /// <summary>
        /// Makes the base class's protected asset accessor public for IGameModel.
        /// </summary>
        public GameModelScriptableData ScriptableData
        {
            get { return base.ScriptableData; }
        }

        public DynamicData DynamicData
        {
            get
            {
                return dynamicData;
            }
        }
        #endregion Interface Implementation

        [PostConstruct]
        public void InitModel()
        {
            Init();

            // Position is written onto the loaded asset's phase objects, so phases at indexes 0,
            // 1, 2 get Position 0, 1, 2.
            for (int i = 0; i < ScriptableData.GamePhases.Length; i++)
            {
                ScriptableData.GamePhases[i].Position = i;
            }

            DynamicData.CurrentGamePhase.Value = ScriptableData.GamePhases[0];
        }
    }
}

/*
 * Groups the game's observable state as DynamicValue fields; those given a prefs key load their
 * saved value when a DynamicData is constructed and save on every assignment, while the rest start
 * from their defaults on each run.
 */
using Assets.Project.Scripts.Model.Api;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Project.Scripts.Model.GameModel
{
    public class DynamicData
    {
        // unsaved important shit
        public readonly DynamicValue<int> ShipTurnedPhase = new DynamicValue<int>(0);
        public readonly DynamicValue<GameState> CurrentGameState = new DynamicValue<GameState>(Model.GameModel.GameState.DefaultState);
        public readonly DynamicValue<ScreenType> CurrentScreenState = new DynamicValue<ScreenType>(ScreenType.MainMenuState);
        public readonly DynamicValue<Vector3> ShipPosition = new DynamicValue<Vector3>(Vector3.zero);

        // current game stuff
        public readonly DynamicValue<int> CurrentCoinCount = new DynamicValue<int>(0, "GameModel.CurrentCoinCount");
        public readonly DynamicValue<int> CurrentScore = new DynamicValue<int>(0);
        /// <summary>
        /// The key string identifies the saved entry, so renaming it makes the field fall back to
        /// its default.
        /// </summary>
        public readonly DynamicValue<int> CurrentBestScore = new DynamicValue<int>(0, "GameModel.CurrentBestScore");
        /// <summary>
        /// Stays null until GameModel.InitModel assigns the first phase.
        /// </summary>
        public readonly DynamicValue<GamePhase> CurrentGamePhase = new DynamicValue<GamePhase>(null);
        public readonly DynamicValue<int> CurrentGamePhaseStartScore = new DynamicValue<int>(0);
        public readonly DynamicValue<float> CurrentBossHpNormalized = new DynamicValue<float>(0f);

        // IAPs
        public readonly DynamicValue<bool> NoAdsPurchased = new DynamicValue<bool>(false, "GameModel.NoAdsPurchased");

        // garage
        public readonly DynamicValue<int> ShipSelectedID = new DynamicValue<int>(0, "GameModel.ShipSelectedID");
        /// <summary>
        /// Defaults to ship 0 marked true. The event fires only when a different dictionary
        /// instance is assigned, and changes made inside the current dictionary are stored only
        /// when Value is assigned again.
        /// </summary>
        public readonly DynamicValue<Dictionary<int, bool>> GarageBuyDictionary = new DynamicValue<Dictionary<int, bool>>(new Dictionary<int, bool>() { { 0, true } }, "GameModel.GarageBuyDictionary");

        // ads control
        public readonly DynamicValue<int> InterstitialCounter = new DynamicValue<int>(0, "GameModel.InterstitialCounter");
        public readonly DynamicValue<int> RewardedVideoCounter = new DynamicValue<int>(0, "GameModel.RewardedVideoCounter");
        public readonly DynamicValue<bool> RewardedVideoIsAvailable = new DynamicValue<bool>(false, "GameModel.RewardedVideoIsAvailable");

        // also very important
        public readonly DynamicValue<int> CoinsGatheredInThisGame = new DynamicValue<int>(0);
        /// <summary>
        /// No key, so this counter exists only in memory for the current run.
        /// </summary>
        public readonly DynamicValue<int> BossKilledInThisGame = new DynamicValue<int>(0);

        // settings
        public readonly DynamicValue<bool> SoundEabled = new DynamicValue<bool>(true, "GameModel.SoundEnabled");
    }
}

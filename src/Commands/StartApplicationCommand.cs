/*
 * Creates one instance of every prefab in the prefab data model, then puts the game model into the
 * splash screen and the default game state.
 */
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Model.PrefabData;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Commands
{
    public sealed class StartApplicationCommand : Command
    {
        [Inject]
        public IPrefabDataModel PrefabDataModel { get; set; }

        [Inject]
        public IGameModel GameModel { get; set; }

        public override void Execute()
        {
            // With no prefab list, nothing is created and both states keep their current values.
            if (PrefabDataModel.Prefabs == null)
                return;

            foreach (var go in PrefabDataModel.Prefabs)
            {
                Object.Instantiate(go);
            }

            GameModel.DynamicData.CurrentScreenState.Value = ScreenType.SplashState;
            GameModel.DynamicData.CurrentGameState.Value = GameState.DefaultState;
        }
    }
}

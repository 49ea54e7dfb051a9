/*
 * Destroys its game object once timeBeforeDestroy seconds have passed, or on the next frame after
 * any game-state change other than game over, pause, or resuming from pause. Init subscribes to
 * the model's game-state value and OnDestroy unsubscribes. prevState lets a resume from pause be
 * told apart from any other change to the running state.
 */
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Views.Common;

using UnityEngine;

using strange.extensions.mediation.impl;

namespace Assets.Project.Scripts.Views.GameViews
{
  public class SelfDestructableObject : View
  {
    [SerializeField]
    private float timeBeforeDestroy = 12f;
    private float destroyTimer;
    private bool toBeDestroyed;
    private GameState prevState;

    [Inject]
    public IGameModel GameModel { get; set; }

    [PostConstruct]
    public void Init()
    {
      destroyTimer = 0.0f;
      GameModel.DynamicData.CurrentGameState.ValueChangedEvent += OnGameStateChanged;
    }

    protected override void OnDestroy()
    {
      GameModel.DynamicData.CurrentGameState.ValueChangedEvent -= OnGameStateChanged;
      base.OnDestroy();
    }

    private void OnGameStateChanged(GameState state)
    {
      if (state == GameState.GameOver || state == GameState.Pause || state == GameState.GameState && this.prevState == GameState.Pause)
      {
        this.prevState = state;
      }
      else
      {
        // Unsubscribing once removal is decided stops further callbacks, and Update carries out
        // the destruction on its next frame.
        GameModel.DynamicData.CurrentGameState.ValueChangedEvent -= OnGameStateChanged;
        toBeDestroyed = true;
        prevState = state;
      }
    }

    public void Update()
    {
      destroyTimer += Time.deltaTime;
      if (this.toBeDestroyed)
      {
        gameObject.SmartDestroy();
      }
      else
      {
        // The timer advances every frame regardless of state, but removal waits while the game is
        // over or paused. An expired object is therefore removed on the first frame after the
        // state leaves both.
        if (destroyTimer <= this.timeBeforeDestroy || this.GameModel.DynamicData.CurrentGameState.Value == GameState.GameOver || this.GameModel.DynamicData.CurrentGameState.Value == GameState.Pause)
          return;
        gameObject.SmartDestroy();
      }
    }
  }
}

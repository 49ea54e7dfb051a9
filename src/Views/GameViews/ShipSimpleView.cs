/*
 * Drives the player ship. The model's turn phase sets a target heading and velocity, and each
 * frame the ship eases toward them, reports its position through a signal, fires from every turret
 * at a fixed rate, and reports hits on obstacles. The game-state subscription enables rotation,
 * movement and shooting only in the running state. It resets position, heading and velocity on a
 * fresh start but keeps them across pause and resume.
 */
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Model.Api;
using static Assets.Project.Scripts.Signals.ViewSignals;
using Assets.Project.Scripts.Views.Common;

using UnityEngine;
using strange.extensions.mediation.impl;

using strange.extensions.signal.impl;
using GameState = Assets.Project.Scripts.Model.GameModel.GameState;


namespace Assets.Project.Scripts.Views.GameViews
{
  public class ShipSimpleView : View, IObstacle
  {
    /// <summary>
    /// Yaw in degrees for straight travel; turns add or subtract rotationAngle from it.
    /// </summary>
    private const float DefRotationAngle = 90f;
    private readonly Vector3 defLocalPosition = new Vector3(0.75f, 0.0f, 0.0f);

    [SerializeField]
    private float rotationAngle;
    [SerializeField]
    private float ShipSpeed;
    [SerializeField]
    private float ShipRotationSpeed;
    [SerializeField]
    private float ShipInertionSpeed;
    [SerializeField]
    private ObstacleType obsType;
    [SerializeField]
    private GameObject[] turretObject;
    [SerializeField]
    private GameObject shotPrefab;
    [SerializeField]
    private float shootsPerSecond;
    [SerializeField]
    private GameObject blowPrefab;
    private float shootCurrentCooldown;
    private bool shouldRotate;
    private bool shouldMoveForvard;
    private bool shouldShoot;
    private float targetToTurn;
    private Vector3 ToMoveVector;
    private Vector3 CurrentMoveVector;
    /// <summary>
    /// Lets a resume from pause be told apart from a fresh start, which resets the ship.
    /// </summary>
    private GameState previousGameState;

    [Inject]
    public ShipPositionChangedSignal ShipPositionChangedSig { get; set; }

    [Inject]
    public ShipCollidedWithObstacleSignal ShipCollidedWithObstacleSig { get; set; }

    [Inject]
    public PlayAudioSignal PlayAudioSignal { get; set; }

    [HideInInspector]
    [Inject]
    public IGameModel GameModel { get; set; }

    [PostConstruct]
    public void Init()
    {
      GameModel.DynamicData.ShipTurnedPhase.SubscribeWithInvoke(this.OnShipTurnChanged);
      GameModel.DynamicData.CurrentGameState.SubscribeWithInvoke(this.OnGameStateChanged);
    }

    protected override void OnDestroy()
    {
      GameModel.DynamicData.ShipTurnedPhase.ValueChangedEvent -= this.OnShipTurnChanged;
      GameModel.DynamicData.CurrentGameState.ValueChangedEvent -= this.OnGameStateChanged;
      base.OnDestroy();
    }

    /// <summary>
    /// Phase 0 means straight ahead; any positive phase steers one way and any negative one the
    /// other, whatever its size. Example: ShipSpeed 5, rotationAngle 30 and phase 2 give
    /// ToMoveVector (5, 0, -5) and a target yaw of 120.
    /// </summary>
    private void OnShipTurnChanged(int phase)
    {
      this.ToMoveVector = Vector3.right * this.ShipSpeed;

      if (phase == 0) this.targetToTurn = DefRotationAngle;
      else
      {
        this.ToMoveVector += Vector3.back * ((phase > 0) ? 1 : -1) * this.ShipSpeed;
        this.targetToTurn = ((phase > 0) ? this.rotationAngle : -this.rotationAngle) + DefRotationAngle;
      }
    }

    private void OnGameStateChanged(GameState state)
    {
      if (!transform)
      {
        return;
      }

      // Any state other than running, pause included, freezes rotation, forward motion and
      // shooting.
      shouldRotate = state == GameState.GameState;
      shouldMoveForvard = state == GameState.GameState;
      shouldShoot = state == GameState.GameState;

      // Pausing, or resuming straight from pause, leaves velocity, cooldown, heading and placement
      // as they were.
      if (state == GameState.Pause ||
          state == GameState.GameState &&
          previousGameState == GameState.Pause)
      {
        previousGameState = state;
        return;
      }

      CurrentMoveVector = Vector3.zero;
      ToMoveVector = Vector3.zero;
      shootCurrentCooldown = 0.0f;

      if (state == GameState.GameState)
      {
        SetDefRotation();
        SetDefPosition();
        if (transform != null)
        {
          ShipPositionChangedSig.Dispatch(transform.position);
        }
      }

      // Child objects are switched off in game over and the default state, and on in every other
      // state that reaches this point.
      foreach (Transform child in transform)
      {
        child.gameObject.SetActive(state != GameState.GameOver && state != GameState.DefaultState);
      }
      previousGameState = state;
    }


    private void Update()
    {
      if (shouldRotate)
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(0.0f, targetToTurn, 0.0f), Time.deltaTime * ShipRotationSpeed);
      // Velocity keeps easing even while movement is off, but position changes only while moving.
      // Lerp clamps its factor to 1, so once deltaTime * ShipInertionSpeed reaches 1 the target
      // velocity is reached in a single frame.
      CurrentMoveVector = Vector3.Lerp(CurrentMoveVector, ToMoveVector, Time.deltaTime * ShipInertionSpeed);
      if (shouldMoveForvard)
      {
        transform.localPosition += CurrentMoveVector * Time.deltaTime;
        ShipPositionChangedSig.Dispatch(transform.position);
      }
      // Turret rotation is forced to one fixed world orientation every frame, whatever the ship's
      // own heading.
      foreach (GameObject turret in turretObject)
        turret.transform.rotation = Quaternion.Euler(0.0f, 90f, 180f);
      if (!shouldShoot)
        return;
      // Subtracting the interval instead of zeroing it keeps leftover time, so the average rate
      // holds at shootsPerSecond. Example: 4 per second gives 0.25 s, and a cooldown of 0.27 fires
      // once and keeps 0.02. At most one volley fires per frame.
      shootCurrentCooldown += Time.deltaTime;
      if (shootCurrentCooldown < 1f / shootsPerSecond)
        return;
      shootCurrentCooldown -= 1f / shootsPerSecond;
      Shoot();
    }

    private void Shoot()
    {
      for (int i = 0; i < turretObject.Length; ++i)
      {
        GameObject shot = Instantiate<GameObject>(shotPrefab);
        shot.transform.position = turretObject[i].transform.position;
      }
      PlayAudioSignal.Dispatch(AudioClipType.Shot);
    }

    private void SetDefRotation()
    {
      targetToTurn = DefRotationAngle;
      transform.rotation = Quaternion.Euler(0.0f, targetToTurn, 0.0f);
      ToMoveVector = Vector3.right * ShipSpeed;
    }

    private void SetDefPosition()
    {
      transform.localPosition = defLocalPosition;
    }

    private void OnTriggerEnter(Collider col)
    {
      // Hits count only while running or paused; collisions in other states are ignored.
      if (GameModel.DynamicData.CurrentGameState.Value != GameState.GameState && GameModel.DynamicData.CurrentGameState.Value != GameState.Pause)
        return;
      IObstacle obstacle = col.GetComponent<IObstacle>();
      if (obstacle == null || obstacle.ObstacleType != ObstacleType.Obstacle)
        return;
      ShipCollidedWithObstacleSig.Dispatch();
      GameObject blow = Instantiate<GameObject>(blowPrefab);
      blow.transform.position = transform.position;
    }

    public ObstacleType ObstacleType
    {
      get
      {
        return this.obsType;
      }
    }

    public class ShipPositionChangedSignal : Signal<Vector3>
    {
    }

    public class ShipCollidedWithObstacleSignal : Signal
    {
    }
  }
}

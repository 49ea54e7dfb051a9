/*
 * Drives one boss enemy. Init records the starting HP, starts the movement coroutine and listens
 * for game-state changes. During play, Update fires blaster shots and rockets from random anchors
 * on separate cooldowns. Ship shots entering its trigger reduce HP and broadcast the normalized
 * HP; at zero it broadcasts destruction, spawns an explosion and five coins, and removes itself.
 * Any state other than play or pause flags it for removal on the next Update.
 */
using System.Collections;
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Views.Common;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Views.GameViews
{
    public class BossView : View, IObstacle
    {
        [SerializeField]
        private GameObject coinPrefab;
        [SerializeField] 
        private GameObject blowPrefab;
        [SerializeField] 
        private GameObject shotPrefab;
        [SerializeField]
        private GameObject rocketPrefab;
        [SerializeField] 
        private Transform[] bulletAnchors;
        [SerializeField] 
        private Transform[] rocketAnchors;
        [SerializeField]
        private float HP;
        [SerializeField]
        private float rocketShootCooldown;
        [SerializeField]
        private float blasterShootCooldown;

        /// <summary>
        /// A fixed identity, reported through IObstacle.
        /// </summary>
        private readonly ObstacleType obsType = ObstacleType.Boss;

        private float startHP;
        /// <summary>
        /// Stops a second DestroyBoss when more hits land after HP has reached zero.
        /// </summary>
        private bool notDestroyed = true;

        /// <summary>
        /// Set by the state callback and acted on in Update.
        /// </summary>
        private bool shouldBeDestroyed;

        private bool shouldShoot = true;
        private float shootBlastersCurrentCooldown;
        private float shootRocketsCurrentCooldown;

        [Inject]
        public BossHPChangedNormalizedSignal BossHPChangedNormalizedSig { get; set; }
        [Inject]
        public BossDestroyedSignal BossDestroyedSig { get; set; }
        [Inject]
        public IGameModel GameModel { get; set; }

        [PostConstruct]
        public void Init()
        {
            GameModel.DynamicData.CurrentGameState.ValueChangedEvent += OnStateChanged;
            startHP = HP;
            StartCoroutine(BossMoving());

        }

        protected override void OnDestroy()
        {
            GameModel.DynamicData.CurrentGameState.ValueChangedEvent -= OnStateChanged;
            base.OnDestroy();
        }

        private void Update()
        {
            // There is no return after this, so the shooting logic still runs this frame.
            if (shouldBeDestroyed)
            {
                gameObject.SmartDestroy();
            }

            if(shouldShoot)
            {
                // The counters grow only while shouldShoot is true, so they hold their value
                // during pause.
                shootBlastersCurrentCooldown += Time.deltaTime;
                if (shootBlastersCurrentCooldown > blasterShootCooldown)
                {
                    shootBlastersCurrentCooldown = 0f;
                    ShootBlasters();
                }

                shootRocketsCurrentCooldown += Time.deltaTime;
                if (shootRocketsCurrentCooldown > rocketShootCooldown)
                {
                    shootRocketsCurrentCooldown = 0f;
                    ShootRockets();
                }
            }
        }

        private void ShootBlasters()
        {
            // With no anchors configured, the shot is skipped.
            if (bulletAnchors.Length == 0) 
                return;

            var obj = Instantiate(shotPrefab);
            obj.transform.position = bulletAnchors[Random.Range(0, bulletAnchors.Length)].transform.position;
        }

        private void ShootRockets()
        {
            if (rocketAnchors.Length == 0) 
                return;

            var obj = Instantiate(rocketPrefab);
            obj.transform.position = rocketAnchors[Random.Range(0, rocketAnchors.Length)].transform.position;
        }

        private void OnTriggerEnter(Collider col)
        {
            IShipShot shot = col.GetComponent<IShipShot>();
            if (shot != null)
            {
                TakeDamage(shot.damage);
                // Each hit creates a blowPrefab instance at the shot position.
                var blow = Instantiate(blowPrefab);
                blow.transform.position = col.transform.position;
            }
        }

        private void OnStateChanged(GameState newState)
        {
            // Pause stops shooting but keeps the boss; only play and pause keep it alive.
            shouldShoot = newState == GameState.GameState;
            if (newState == GameState.Pause || newState == GameState.GameState)
                return;

            // Unsubscribes so later state changes do not flag it again.
            GameModel.DynamicData.CurrentGameState.ValueChangedEvent -= OnStateChanged;
            shouldBeDestroyed = true;            
        }

        private IEnumerator BossMoving()
        {
            float timer = 0;
            // Entry phase: descends one unit per second for two seconds.
            while (timer < 2f)
            {
                timer += Time.deltaTime;
                transform.localPosition += Vector3.down * Time.deltaTime;
                yield return null;
            }

            // Starting at 1.5 makes the first leg move left for 1.5 s (0.3 units at 0.2 units/s).
            // After that it sways in 3 s legs of 0.6 units, centred on the entry point.
            timer = 1.5f;
            while (true)
            {
                timer += Time.deltaTime;
                if (timer % 6f > 3f)
                    transform.localPosition += Vector3.right * Time.deltaTime / 5;
                else
                    transform.localPosition -= Vector3.right * Time.deltaTime / 5;

                yield return null;
            }

        }

        private void TakeDamage(float dmg)
        {
            HP -= dmg;
            // Sends HP over the starting HP. E.g. 100 start HP and a 30-damage shot sends 0.7. The
            // ratio can go below 0 on overkill.
            BossHPChangedNormalizedSig.Dispatch(HP / startHP);
            if (HP<=0 && notDestroyed)
            {
                DestroyBoss();
            }
        }

        private void DestroyBoss()
        {
            notDestroyed = false;
            BossDestroyedSig.Dispatch();
            var blow = Instantiate(blowPrefab);
            blow.transform.position = transform.position;
            // Scatters five coins within ±1 of the boss in x and z.
            for (int i = 0; i < 5; i++)
            {
                var coin = Instantiate(coinPrefab);
                coin.transform.position = transform.position + new Vector3 (Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f));

            }
            gameObject.SmartDestroy();
        }

        public ObstacleType ObstacleType { get { return obsType; } }

        /// <summary>
        /// Carries the normalized HP sent from TakeDamage.
        /// </summary>
        public sealed class BossHPChangedNormalizedSignal : Signal<float>
        {
        } 
        public sealed class BossDestroyedSignal : Signal
        {
        } 
    }
}

/*
 * Tints a set of sprites with the colour for their slot (type) in the current phase's palette from
 * ScriptableData.LevelColors. On each phase change during play or pause, it fades the sprites
 * toward the new colour over about one second. Outside those states, it snaps them to palette 0.
 * Every change stops running coroutines first, so only one fade writes colours at a time.
 */
using System.Collections;
using Assets.Project.Scripts.Model.Api;
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Views.Common;
using strange.extensions.mediation.impl;
using UnityEngine;

namespace Assets.Project.Scripts.Views.GameViews
{
    public class ImageColoringView : View
    {
        [SerializeField] private SpriteRenderer[] spritesToChange;
        [SerializeField] private ImageType type;

        /// <summary>
        /// The value indexes each palette's colors array: Border1 is 0 through Back at 3.
        /// </summary>
        private enum ImageType
        {
            Border1,
            Border2,
            Border3,
            Back
        }

        [Inject]
        public IGameModel GameModel { get; set; }


        [PostConstruct]
        public void Init()
        {
            GameModel.DynamicData.CurrentGamePhase.SubscribeWithInvoke(PhaseChanged);
        }

        protected override void OnDestroy()
        {
            if(GameModel!=null)
                GameModel.DynamicData.CurrentGamePhase.ValueChangedEvent -= PhaseChanged;
            base.OnDestroy();
        }

        private void PhaseChanged(GamePhase phase)
        {
            // Unity's overloaded == returns true for a destroyed object, so a callback arriving
            // after destruction exits here.
            if (this == null)   //Это исправляет NRE в случае когда одновременно инциализировались данные, и старт предыдущего объекта.
                return;

            var state = GameModel.DynamicData.CurrentGameState.Value;
            // Outside play or pause, colours reset to the defaults and no phase colour fade begins.
            if (state != GameState.GameState && state != GameState.Pause)
            {
                StopAllCoroutines();
                SetDefColor();
                return;
            }

            LevelColors col = phase.LevelColors;
            StopAllCoroutines();
            // The phase's LevelColors value picks the palette and type picks the slot. E.g.
            // palette 2 with Back reads LevelColors[2].colors[3].
            var currentColor = GameModel.ScriptableData.LevelColors[(int) col].colors[(int) type];
            StartCoroutine(ShiftColor(currentColor));
        }

        private IEnumerator ShiftColor(Color target)
        {
            float timer = 0;

            while (timer <= 1)
            {
                // The blend factor climbs from 0 to just over 1 in about one second of frames.
                timer += Time.deltaTime;
                foreach (var sprite in spritesToChange)
                {
                    sprite.color = sprite.color.Lerp(target, timer);
                }
                yield return null;
            }

            // After the loop, each sprite is set exactly to the target.
            foreach (var sprite in spritesToChange)
            {
                sprite.color = target;
            }
        }

        private void SetDefColor()
        {
            // Palette 0 serves as the default colours.
            var target = GameModel.ScriptableData.LevelColors[0].colors[(int)type];
            foreach (var sprite in spritesToChange)
            {
                sprite.color = target;
            }
        }
    }
}

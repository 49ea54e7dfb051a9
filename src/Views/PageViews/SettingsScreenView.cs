/*
 * Keeps the sound button's image in step with the model's sound setting. Init subscribes to that
 * value, and each change swaps the sprite between the on and off images.
 */
using Assets.Project.Scripts.Model.Api;
using Assets.Project.Scripts.Model.GameModel;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Project.Scripts.Views.PageViews
{
    public class SettingsScreenView : BaseView
    {        
        [SerializeField]
        private Image soundButton;
        [SerializeField]
        private Sprite soundOn;
        [SerializeField]
        private Sprite soundOff;

        [Inject]
        public IGameModel GameModel { get; set; }

        [PostConstruct]
        public void Init()
        {
            GameModel.DynamicData.SoundEabled.SubscribeWithInvoke(OnSoundSettingEnabled);
        }

        /// <summary>
        /// The button only shows the state here; the tap is sent as
        /// UIViewEngine.OnSoundSettingTap's switch signal.
        /// </summary>
        private void OnSoundSettingEnabled(bool toTrue)
        {
            soundButton.sprite = toTrue ? soundOn : soundOff;
        }
    }
}

/*
 * Turns UI button taps into signals and shows only the view whose type matches the model's current
 * screen state. Tap handlers never switch screens themselves. They dispatch ChangeScreenAttempt
 * with a target, and the switch happens only when CurrentScreenState actually changes, which calls
 * OnScreenInfoChanged. That method records each screen on a history stack that OnBackTap walks
 * backwards. Rewarded video buttons are switched on and off together according to the model's
 * availability flag.
 */
using Assets.Project.Scripts.Model.Api;
using Assets.Project.Scripts.Model.GameModel;
using static Assets.Project.Scripts.Signals.CrossSignals;
using static Assets.Project.Scripts.Signals.ViewSignals;
using Assets.Project.Scripts.Views.PageViews;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Project.Scripts.Views
{
    public class UIViewEngine : strange.extensions.mediation.impl.View
    {
        [Inject]
        public ChangeScreenAttemptSignal ChangeScreenAttempt { get; set; }
        [Inject]
        public StartGameTapSgnal StartGameTapSgnal { get; set; }
        [Inject]
        public OnGamePauseTapSgnal OnGamePauseTapSgnal { get; set; }
        [Inject]
        public OnGameZoneTapSgnal OnGameZoneTapSgnal { get; set; }
        [Inject]
        public RestartGameSignal RestartGameSignal { get; set; }
        [Inject]
        public ResumeGameSignal ResumeGameSignal { get; set; }
        [Inject]
        public ReturnHomeScreenSignal ReturnHomeScreenSignal { get; set; }
        [Inject]
        public NoAdsTapSignal NoAdsTapSignal { get; set; }
        [Inject]
        public OnShareTapSignal OnShareTapSignal { get; set; }
        [Inject]
        public OnLeadearboardTapSignal OnLeadearboardTapSignal { get; set; }
        [Inject]
        public OnRateTapSignal OnRateTapSignal { get; set; }
        [Inject]
        public OnRestoreTapSignal OnRestoreTapSignal { get; set; }
        [Inject]
        public OnRewardedVideoTapSignal OnRewardedVideoTapSignal { get; set; }
        [Inject]
        public OnSoundSwitchTapSignal OnSoundSwitchTapSignal { get; set; }

        [Inject]
        public IGameModel GameModel { get; set; }

        [SerializeField]
        private BaseView[] views;

        [SerializeField]
        private GameObject[] rewardedVideoButtons;

        /// <summary>
        /// History of screens with the current one on top; it gains one entry for each change of
        /// CurrentScreenState that reaches OnScreenInfoChanged.
        /// </summary>
        private Stack<ScreenType> screensStack = new Stack<ScreenType>();

        [PostConstruct]
        public void Init()
        {
            GameModel.DynamicData.CurrentScreenState.SubscribeWithInvoke(OnScreenInfoChanged);
            GameModel.DynamicData.RewardedVideoIsAvailable.SubscribeWithInvoke(OnChangeRewardedVideoAvailability);
        }

        /// <summary>
        /// Each button in the array is set to the same availability.
        /// </summary>
        private void OnChangeRewardedVideoAvailability(bool available)
        {
            foreach (var button in rewardedVideoButtons)
            {
                button.SetActive(available);
            }
        }

        /// <summary>
        /// The screen request goes out before the start signal, and the two are dispatched in that
        /// order.
        /// </summary>
        public void StartGameTapped()
        {
            ChangeScreenAttempt.Dispatch(ScreenType.GameState);
            StartGameTapSgnal.Dispatch();
        }

        public void TutorialTapSigTapped()
        {
            ChangeScreenAttempt.Dispatch(ScreenType.Tutorial);
        }
        public void CharacterTapSigTapped()
        {
            ChangeScreenAttempt.Dispatch(ScreenType.Character);
        }
        public void SettingsTapSigTapped()
        {
            ChangeScreenAttempt.Dispatch(ScreenType.Settings);
        }
        public void NoAddsTapSigTapped()
        {
            NoAdsTapSignal.Dispatch();
        }

        public void OnGameShipTurnTap()
        {
            OnGameZoneTapSgnal.Dispatch();
        }

        public void PauseButtonTap()
        {
            ChangeScreenAttempt.Dispatch(ScreenType.Pause);
            OnGamePauseTapSgnal.Dispatch();
        }

        public void OnRestartTap()
        {
            ChangeScreenAttempt.Dispatch(ScreenType.GameState);
            RestartGameSignal.Dispatch();
        }

        /// <summary>
        /// Resume and Home send only their own signals, so any screen change has to come through
        /// the model's screen state.
        /// </summary>
        public void OnResumeTap()
        {
            ResumeGameSignal.Dispatch();            
        }

        public void OnHomeTap()
        {
            ReturnHomeScreenSignal.Dispatch();
        }

        public void OnShareTap()
        {
            OnShareTapSignal.Dispatch();
        }
        public void OnLeadearboardTap()
        {
            OnLeadearboardTapSignal.Dispatch();
        }
        public void OnRateTap()
        {
            OnRateTapSignal.Dispatch();
        }
        public void OnRestoreTap()
        {
            OnRestoreTapSignal.Dispatch();
        }
        public void OnRewardedVideoTap()
        {
            OnRewardedVideoTapSignal.Dispatch();
        }

        public void OnSoundSettingTap()
        {
            OnSoundSwitchTapSignal.Dispatch();
        }

        public void OnBackTap()
        {
            // Back needs at least the current screen and one before it.
            if(screensStack.Count <= 1)
            {
                return;
            }

            // Drops the current screen and takes off the previous one; when that change comes
            // through it is pushed again, so the stack ends up as before the last change.
            screensStack.Pop();
            // For example, a stack of [MainMenu, Settings] with Settings on top pops both and
            // requests MainMenu; the change pushes MainMenu again, leaving [MainMenu]. If no
            // change comes through, both entries stay off the stack.
            ChangeScreenAttempt.Dispatch(screensStack.Pop());
        }

        /// <summary>
        /// Every view of the matching type is shown and every other view is hidden, including views
        /// already hidden.
        /// </summary>
        private void OnScreenInfoChanged(ScreenType type)
        {
            screensStack.Push(type);
            foreach (var view in views)
            {
                if (view.ViewType == type)
                {
                    view.Show();
                }
                else
                {
                    view.Hide();
                }
            }
        }
    }
}

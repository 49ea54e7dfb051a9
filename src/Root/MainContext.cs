/*
 * Strange MVCS context that wires the app: it swaps in a signal-based command binder, binds the
 * three models as singletons, maps each signal to the command that runs when the signal is
 * dispatched, and finally dispatches StartSignal to launch the app. Views and commands obtain
 * models and signals through injection, so anything they request must be bound here. Several
 * commands are reachable from two signals, a view or lifecycle signal and a matching
 * pseudo-signal, so the same command can be triggered from either.
 */
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Model.PrefabData;
using Assets.Project.Scripts.Model.ServicesModel;
using Assets.Project.Scripts.Signals;
using Assets.Project.Scripts.Views;
using Assets.Project.Scripts.Views.GameViews;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using Assets.Project.Scripts.Views.PageViews;

namespace Assets.Project.Scripts.Root
{
    public class MainContext : MVCSContext
    {
        /// <summary>
        /// autoMap is passed straight to MVCSContext; CompositionRoot passes false and calls Start
        /// itself right after construction.
        /// </summary>
        public MainContext(MonoBehaviour view, bool autoMap) : base(view, autoMap)
        {

        }

        /// <summary>
        /// Dispatch comes after base.Start() so that the bindings, including StartSignal to
        /// StartApplicationCommand, already exist when the signal fires.
        /// </summary>
        public override IContext Start()
        {
            base.Start();
            StartSignal startSignal = injectionBinder.GetInstance<StartSignal>();
            startSignal.Dispatch();
            return this;
        }

        /// <summary>
        /// Replaces the default command binder with SignalCommandBinder, which lets commandBinder
        /// take signal types as triggers; Unbind clears the default binding before the signal-based
        /// one is bound to the same interface.
        /// </summary>
        protected override void addCoreComponents()
        {
            base.addCoreComponents();
            injectionBinder.Unbind<strange.extensions.command.api.ICommandBinder>();
            // ToSingleton keeps one command binder for the whole context, so every later Bind call
            // goes to the same instance.
            injectionBinder.Bind<strange.extensions.command.api.ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
        }
        protected override void mapBindings()
        {
            // Set models
            injectionBinder.Bind<IPrefabDataModel>().To<PrefabDataModel>().ToSingleton();
            // Each model is a singleton, so every injector of IGameModel shares one GameModel and
            // therefore one DynamicData.
            injectionBinder.Bind<IGameModel>().To<GameModel>().ToSingleton();
            injectionBinder.Bind<IServicesModel>().To<ServicesModel>().ToSingleton();

            // Set commands binders
            commandBinder.Bind<StartSignal>().To<Assets.Project.Scripts.Commands.StartApplicationCommand>();
            // View signals from taps and menus; dispatching one creates and executes its bound
            // command.
            commandBinder.Bind<ViewSignals.StartGameTapSgnal>().To<Assets.Project.Scripts.Commands.StartGameCommand>();
            commandBinder.Bind<ViewSignals.OnGameZoneTapSgnal>().To<Assets.Project.Scripts.Commands.PlayerTurnCommand>();
            commandBinder.Bind<ViewSignals.OnGamePauseTapSgnal>().To<Assets.Project.Scripts.Commands.PauseGameCommand>();
            // Pause has a tap signal above and a pseudo-signal below, both running
            // PauseGameCommand, while resume has its own signal and command.
            commandBinder.Bind<ViewSignals.ResumeGameSignal>().To<Assets.Project.Scripts.Commands.UnPauseGameCommand>();
            commandBinder.Bind<ViewSignals.RestartGameSignal>().To<Assets.Project.Scripts.Commands.RestartGameCommand>();
            // The one signal here carrying a payload, the requested ScreenType, which Strange
            // passes on to ChangeCurrentScreenCommand by injection.
            commandBinder.Bind<CrossSignals.ChangeScreenAttemptSignal>().To<Assets.Project.Scripts.Commands.ChangeCurrentScreenCommand>();
            commandBinder.Bind<ViewSignals.ReturnHomeScreenSignal>().To<Assets.Project.Scripts.Commands.GoToMainMenuCommand>();

            // Tap signals for services; the same commands are also bound to pseudo-signals further
            // down.
            commandBinder.Bind<ViewSignals.NoAdsTapSignal>().To<Assets.Project.Scripts.Commands.Services.PurchaseNoAdsCommand>();
            commandBinder.Bind<ViewSignals.OnShareTapSignal>().To<Assets.Project.Scripts.Commands.Services.ShareCommand>();
            commandBinder.Bind<ViewSignals.OnLeadearboardTapSignal>().To<Assets.Project.Scripts.Commands.Services.ShowLeaderboardCommand>();
            commandBinder.Bind<ViewSignals.OnRateTapSignal>().To<Assets.Project.Scripts.Commands.Services.RateCommand>();
            commandBinder.Bind<ViewSignals.OnRestoreTapSignal>().To<Assets.Project.Scripts.Commands.Services.RestorePurchasesCommand>();
            commandBinder.Bind<ViewSignals.OnRewardedVideoTapSignal>().To<Assets.Project.Scripts.Commands.Services.ShowRewardedVideoCommand>();

            // Lifecycle signals dispatched by ApplicationEventsView: start runs
            // InitServicesCommand, and new session and focus each have their own command.
            commandBinder.Bind<ApplicationStartSignal>().To<Assets.Project.Scripts.Commands.Services.InitServicesCommand>();
            commandBinder.Bind<ApplicationGetFocusedSignal>().To<Assets.Project.Scripts.Commands.Services.ApplicationGetFocusedCommand>();
            commandBinder.Bind<NewSessionSignal>().To<Assets.Project.Scripts.Commands.Services.NewSessionCommand>();
            // These three signals get no command; they are shared singletons that code can inject
            // to dispatch or listen to.
            injectionBinder.Bind<ApplicationQuitSignal>().ToSingleton();
            injectionBinder.Bind<AndroidEscapeButtonPressedSignal>().ToSingleton();
            injectionBinder.Bind<ViewSignals.PlayAudioSignal>().ToSingleton();

            // Some commands in this group, such as PushScoreCommand and ShowInterstitialCommand,
            // are reachable only through their pseudo-signal, while others, such as
            // InitServicesCommand and NewSessionCommand, also have a lifecycle or tap signal
            // above.
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.InitServicesCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.InitServicesCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.NewSessionCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.NewSessionCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.PurchaseNoAdsCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.PurchaseNoAdsCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.ApplicationGetFocusedCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.ApplicationGetFocusedCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.PauseGameCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.PauseGameCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.PushScoreCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.PushScoreCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.RateCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.RateCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.RestorePurchasesCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.RestorePurchasesCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.ShareCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.ShareCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.ShowAchievementsCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.ShowAchievementsCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.ShowInterstitialCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.ShowInterstitialCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.ShowLeaderboardCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.ShowLeaderboardCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.TrackRewardedVideoCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.TrackRewardedVideoCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.ShowRewardedVideoCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.ShowRewardedVideoCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Commands.Services.HandlePromoCodesCommandPseudoSignal>().To<Assets.Project.Scripts.Commands.Services.HandlePromoCodesCommand>();

            // Signals nested inside view classes, covering obstacle collisions, ship movement,
            // boss HP and destruction, coin pickups and garage purchase and selection.
            commandBinder.Bind<Assets.Project.Scripts.Views.GameViews.ShipSimpleView.ShipCollidedWithObstacleSignal>().To<Assets.Project.Scripts.Commands.GameOverCommand>();
            commandBinder.Bind<Assets.Project.Scripts.Views.GameViews.ShipSimpleView.ShipPositionChangedSignal>().To<Assets.Project.Scripts.Commands.ShipPositionChangedCommand>();
            commandBinder.Bind<BossView.BossHPChangedNormalizedSignal>().To<Assets.Project.Scripts.Commands.BossHPChangeCommand>();
            commandBinder.Bind<BossView.BossDestroyedSignal>().To<Assets.Project.Scripts.Commands.BossDestroyedCommand>();
            commandBinder.Bind<Coin.CoinCollectedByShipSignal>().To<Assets.Project.Scripts.Commands.CoinCollectedCommand>();
            commandBinder.Bind<PlayerGarageScreenView.TryBuyGaragePositionSignal>().To<Assets.Project.Scripts.Commands.BuyShipCommand>();
            commandBinder.Bind<PlayerGarageScreenView.ShipSelectedSignal>().To<Assets.Project.Scripts.Commands.SelectShipCommand>();

            commandBinder.Bind<ViewSignals.OnSoundSwitchTapSignal>().To<Assets.Project.Scripts.Commands.SoundToggleCommand>();
        }
    }
}

/*
 * Declares, as nested classes, the signals views dispatch for user input and audio. Every one
 * except PlayAudioSignal is bound to a command in MainContext; PlayAudioSignal carries an
 * AudioClipType and is only an injectable singleton for listeners.
 */
using Assets.Project.Scripts.Views;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Signals
{
    public class ViewSignals
    {
        public sealed class StartGameTapSgnal : Signal { }
        public sealed class ResumeGameSignal : Signal { }
        public sealed class OnGamePauseTapSgnal : Signal { }
        public sealed class RestartGameSignal : Signal { }
        public sealed class OnGameZoneTapSgnal : Signal { }
        public sealed class ReturnHomeScreenSignal : Signal { }

        public sealed class NoAdsTapSignal : Signal { }
        public sealed class OnShareTapSignal : Signal { }
        public sealed class OnLeadearboardTapSignal : Signal { }
        public sealed class OnRateTapSignal : Signal { }
        public sealed class OnRestoreTapSignal : Signal { }
        public sealed class OnRewardedVideoTapSignal : Signal { }

        public sealed class OnSoundSwitchTapSignal : Signal { }
        public sealed class PlayAudioSignal : Signal<AudioClipType> { }
    }
}

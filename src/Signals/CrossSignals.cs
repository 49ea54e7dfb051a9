/*
 * Holds ChangeScreenAttemptSignal, which carries a ScreenType and runs ChangeCurrentScreenCommand.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Signals
{
	public class CrossSignals
    {
        public sealed class ChangeScreenAttemptSignal : Signal<ScreenType> { }
    }
}

/*
 * Plays the rewarded video when one is loaded. The reward itself is granted by the completion
 * listener in the services setup.
 */
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    public class ShowRewardedVideoCommand : Command
    {
        public override void Execute()
        {
            if (HZIncentivizedAd.isAvailable("default"))
            {
                HZIncentivizedAd.show("default");
            }
            else
            {
                // Nothing is shown this time; the fetch only prepares a later attempt.
                HZIncentivizedAd.fetch("default");
            }
        }
    }
    public sealed class ShowRewardedVideoCommandPseudoSignal : Signal{}
}

/*
 * Opens the achievements UI when the local user is signed in. Otherwise it starts sign-in and
 * ignores the result, so the UI is not shown on that call and the player must press again.
 */
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    public sealed class ShowAchievementsCommand : Command
    {
        public override void Execute()
        {
            if (Social.localUser.authenticated)
            {
                Social.ShowAchievementsUI();
            }
            else
            {
                Social.localUser.Authenticate(success => {});
            }
        }
    }

    public sealed class ShowAchievementsCommandPseudoSignal : Signal{}
}

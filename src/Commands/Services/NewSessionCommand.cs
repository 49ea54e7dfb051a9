/*
 * Declares a command with an empty Execute, together with its parameterless pseudo-signal type.
 */
using Assets.Project.Scripts.Model.GameModel;
using UnityEngine;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    public class NewSessionCommand : Command
    {
        [Inject] public IGameModel GameModel { get; set; }

        public override void Execute()
        {
        }
    }

    public sealed class NewSessionCommandPseudoSignal : Signal{}
}

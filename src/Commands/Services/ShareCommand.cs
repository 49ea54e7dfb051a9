/*
 * Builds share text from the best score and the store address, and passes it to the native share
 * sheet.
 */
using Assets.Project.Scripts.Model.GameModel;
using Assets.Project.Scripts.Model.ServicesModel;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    public sealed class ShareCommand : Command
    {
        private const string StoreString = "http://play.google.com/store/apps/details?id=com.fendalor.spacerider";
        [Inject] public IGameModel GameModel { get; set; }
        [Inject] public IServicesModel ServicesModel { get; set; }

        public override void Execute()
        {
            var scoreString = GameModel.DynamicData.CurrentBestScore.Value.ToString();
            var textToShareFormat = ServicesModel.ScriptableData.ShareStringToFormat;
            // Placeholder {0} receives the best score and {1} receives the store address. A format
            // like "Best {0}, get it {1}" with best 120 yields "Best 120, get it " plus the
            // address. A placeholder index above 1 makes string.Format throw.
            var textToShare = string.Format(textToShareFormat, scoreString, StoreString);
            UM_ShareUtility.ShareMedia("SpaceRider", textToShare);
        }
    }

    public sealed class ShareCommandPseudoSignal : Signal{}
}

using Assets.Project.Scripts.Model.ServicesModel;
using strange.extensions.command.impl;
using strange.extensions.signal.impl;

namespace Assets.Project.Scripts.Commands.Services
{
    /// <summary>
    /// Shows the native rate prompt, built once and kept for later calls.
    /// </summary>
    public sealed class RateCommand : Command
    {
        /// <summary>
        /// Static, so the prompt and its settings last across command instances.
        /// </summary>
        private static MobileNativeRateUs ratePopUp;

        [Inject] public IServicesModel ServicesModel { get; set; }

        public override void Execute()
        {
            if (ratePopUp == null)
            {
                ratePopUp = new MobileNativeRateUs("Like this game?", "Please rate to support future updates!");
                ratePopUp.SetAppleId(ServicesModel.ScriptableData.RatePopup.ApplicationIDForIphone);
                ratePopUp.SetAndroidAppUrl("market://details?id=" + ServicesModel.ScriptableData.RatePopup.BundleIDForAndroid);
            }
            ratePopUp.Start();
        }
    }

    public sealed class RateCommandPseudoSignal : Signal{}
}

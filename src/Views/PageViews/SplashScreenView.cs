/*
 * Waits two seconds after the splash view is shown, then sets the model's screen state to
 * MainMenuState. UIViewEngine reacts to that change by showing the main menu view. Hide cancels a
 * pending wait, so leaving the splash early does not force the main menu later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameHelpers;
using Assets.Project.Scripts.Model.GameModel;
using static Assets.Project.Scripts.Signals.CrossSignals;

namespace Assets.Project.Scripts.Views.PageViews
{
    public class SplashScreenView : BaseView
    {
        [Inject]
        public IGameModel GameModel { get; set; }

        private Coroutine waitCoroutine;

        public override void Show(bool fast = false)
        {
            base.Show(fast);
            waitCoroutine = StartCoroutine(WaitBeforeSetMenuScreen());
        }

        public override void Hide(bool fast = false)
        {
            // The handle is kept so Hide can cancel a wait still running; clearing it avoids
            // stopping the same coroutine twice.
            if (waitCoroutine != null)
            {
                StopCoroutine(waitCoroutine);
                waitCoroutine = null;
            }
            base.Hide(fast);
        }

        private IEnumerator WaitBeforeSetMenuScreen()
        {
            yield return new WaitForSeconds(2);    //2seconds
            GameModel.DynamicData.CurrentScreenState.Value = ScreenType.MainMenuState;                       
        }
    }
}

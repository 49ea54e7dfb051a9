/*
 * Strange View that turns Unity application callbacks into signals: after injection it dispatches
 * ApplicationStartSignal then NewSessionSignal, on resume it may start a new session and then
 * reports focus, and it forwards quit and the Escape key.
 */
using System;
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.mediation.impl;
using UnityEngine;
using Assets.Project.Scripts.Views;

namespace Assets.Project.Scripts.Views
{
    public sealed class ApplicationEventsView : View
    {
        [Inject]
        public ApplicationStartSignal ApplicationStartSignal { get; set; }

        [Inject]
        public NewSessionSignal NewSessionSignal
        {
            get;
            set;
        }

        [Inject]
        public ApplicationGetFocusedSignal ApplicationGetFocusedSignal { get; set; }

        [Inject]
        public ApplicationQuitSignal ApplicationQuitSignal { get; set; }

        [Inject]
        public AndroidEscapeButtonPressedSignal AndroidEscapeButtonPressedSignal { get; set; }

        [Inject]
        public IGameModel GameModel { get; set; }

        /// <summary>
        /// Kept in UTC so time zone or daylight-saving shifts don't change the measured pause
        /// length.
        /// </summary>
        private DateTime dateTurnOff = DateTime.UtcNow;

        [PostConstruct]
        public void Init()
        {
            ApplicationStartSignal.Dispatch();
            NewSessionSignal.Dispatch();
        }

        private void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                dateTurnOff = DateTime.UtcNow;
            }
            else
            {
                // E.g. with MinutesBeforeNewSession at 5, a 7-minute pause dispatches
                // NewSessionSignal before ApplicationGetFocusedSignal, while a 3-minute pause
                // sends only the focus signal.
                if ((DateTime.UtcNow - dateTurnOff).TotalMinutes > GameModel.ScriptableData.Other.MinutesBeforeNewSession)
                {
                    NewSessionSignal.Dispatch();
                }
                ApplicationGetFocusedSignal.Dispatch();
            }
        }

        private void OnApplicationQuit()
        {
            ApplicationQuitSignal.Dispatch();
        }

        private void Update()
        {
            // On Android, Unity reports the back button as KeyCode.Escape, checked here once per
            // frame.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                AndroidEscapeButtonPressedSignal.Dispatch();
            }
        }
    }
}

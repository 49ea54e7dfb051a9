// The host's part: what the engine and the scene would do. Launches the game on the engine
// stand-in, runs frames, turns commands into taps, drags and focus changes, and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Assets.Project.Scripts.Root;
using Assets.Project.Scripts.Views;
using Assets.Project.Scripts.Views.PageViews;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Project.Scripts.Example
{
    public static class Host
    {
        public const float FrameLength = 1f / 30f;

        public static CompositionRoot Root { get; private set; }

        /// <summary>
        /// A fresh launch: clears the engine and the services, builds the prefabs, creates the
        /// scene object with CompositionRoot and runs its first frame.
        /// </summary>
        public static void Launch()
        {
            EngineHost.Reset();
            HZIncentivizedAd.Reset();
            HZBannerAd.Reset();
            HZInterstitialAd.Reset();
            UM_InAppPurchaseManager.Reset();
            AndroidInAppPurchaseManager.Reset();
            IOSInAppPurchaseManager.Reset();
            Social.Reset();
            ScenePrefabs.Build();
            Root = new GameObject("CompositionRoot").AddComponent<CompositionRoot>();
            EngineHost.RunFrame(FrameLength);
        }

        public static void Wait(float seconds)
        {
            for (var i = 0; i < Math.Round(seconds / FrameLength); i++)
            {
                EngineHost.RunFrame(FrameLength);
            }
        }

        /// <summary>
        /// Presses the button wired to a public method of UIViewEngine or the garage screen.
        /// </summary>
        public static void Tap(string method)
        {
            var target = Live<UIViewEngine>().Cast<MonoBehaviour>().Concat(Live<PlayerGarageScreenView>())
                .FirstOrDefault(b => b.GetType().GetMethod(method, Type.EmptyTypes) != null);
            if (target == null)
            {
                throw new ArgumentException("No button calls " + method);
            }
            target.GetType().GetMethod(method, Type.EmptyTypes).Invoke(target, null);
        }

        /// <summary>
        /// Drags the garage strip by a number of items: pointer down, move, pointer up.
        /// </summary>
        public static void Swipe(int items)
        {
            var handler = Live<TapEventsHandler>().Single();
            handler.OnPointerDown(new PointerEventData());
            handler.transform.GetChild(0).Translate(new Vector3(-items * ScenePrefabs.GarageItemSpacing, 0f, 0f));
            EngineHost.RunFrame(FrameLength);
            handler.OnPointerUp(new PointerEventData());
        }

        public static void Focus(bool on)
        {
            EngineHost.SendApplicationPause(!on);
        }

        /// <summary>
        /// The screens shown, with the texts, pictures and bars on them.
        /// </summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            foreach (var view in Live<BaseView>().Where(v => v.gameObject.activeInHierarchy && v.transform.localPosition.y > -5000f))
            {
                text.AppendLine("== " + view.ViewType + " screen ==");
                foreach (var component in view.GetComponentsInChildren<MonoBehaviour>())
                {
                    var label = component as Text;
                    var image = component as Image;
                    var slider = component as Slider;
                    if (label != null)
                    {
                        text.AppendLine("  " + label.name + ": " + label.text);
                    }
                    else if (image != null && image.sprite != null)
                    {
                        text.AppendLine("  " + image.name + ": [" + image.sprite.name + "]");
                    }
                    else if (slider != null)
                    {
                        text.AppendLine("  " + slider.name + ": " + slider.value.ToString("0.00"));
                    }
                }
            }
            return text.ToString();
        }

        /// <summary>
        /// Runs one command line; returns false for one it does not know.
        /// </summary>
        public static bool Run(string line)
        {
            var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length != 2)
            {
                return false;
            }
            switch (words[0])
            {
                case "tap":
                    Tap(words[1]);
                    return true;
                case "wait":
                    Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                    return true;
                case "swipe":
                    Swipe(int.Parse(words[1]));
                    return true;
                case "focus":
                    Focus(words[1] == "on");
                    return words[1] == "on" || words[1] == "off";
                default:
                    return false;
            }
        }

        public static IEnumerable<T> Live<T>()
        {
            return EngineHost.Roots.SelectMany(r => r.GetComponentsInChildren<T>());
        }
    }
}

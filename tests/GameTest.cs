using System;
using System.IO;
using System.Linq;
using Assets.Project.Scripts.Example;
using Assets.Project.Scripts.Model.GameModel;
using strange.extensions.context.impl;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Assets.Project.Scripts.Tests
{
    /// <summary>
    /// Each test launches the game afresh on the host's scene, with its own saved prefs, and reads
    /// what was printed.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
        private readonly StringWriter output = new StringWriter();
        private readonly TextWriter console = Console.Out;

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
            Console.SetOut(output);
        }

        public void Dispose()
        {
            Console.SetOut(console);
            File.Delete(prefsPath);
        }

        protected string Printed
        {
            get { return output.ToString(); }
        }

        protected DynamicData Data
        {
            get { return Get<IGameModel>().DynamicData; }
        }

        protected T Get<T>()
        {
            return ((MVCSContext)Host.Root.context).injectionBinder.GetInstance<T>();
        }

        protected void ClearPrinted()
        {
            output.GetStringBuilder().Clear();
        }

        /// <summary>
        /// Launches and waits out the splash screen.
        /// </summary>
        protected void LaunchToMenu()
        {
            Host.Launch();
            Host.Wait(2f);
        }

        protected void StartRun()
        {
            LaunchToMenu();
            Host.Tap("StartGameTapped");
        }

        /// <summary>
        /// Runs frames until the condition holds, failing after the given seconds.
        /// </summary>
        protected void WaitUntil(Func<bool> condition, float seconds)
        {
            for (var frames = 0; !condition(); frames++)
            {
                Assert.True(frames < seconds / Host.FrameLength, "timed out");
                EngineHost.RunFrame(Host.FrameLength);
            }
        }

        /// <summary>
        /// Zigzags into the asteroids, turning each second, until the game is over.
        /// </summary>
        protected void Lose()
        {
            for (var turns = 0; Data.CurrentGameState.Value != GameState.GameOver; turns++)
            {
                Assert.True(turns < 20, "the ship met no asteroid");
                Host.Tap("OnGameShipTurnTap");
                var nextTurn = Time.frameCount + 30;
                WaitUntil(() => Data.CurrentGameState.Value == GameState.GameOver || Time.frameCount == nextTurn, 1.1f);
            }
        }

        protected static GameObject Find(string name)
        {
            return Host.Live<Transform>().Select(t => t.gameObject).FirstOrDefault(o => o.name == name);
        }
    }
}

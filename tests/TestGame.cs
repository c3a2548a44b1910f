using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one set of static state: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// A game started through the host with its own empty save folder, dropped after the test.
    /// </summary>
    public abstract class TestGame : IDisposable
    {
        protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

        /// <summary>Starts (or restarts, keeping the save) the game at the main menu.</summary>
        protected void Start(int seed = 1)
        {
            GameHost.Game.Start(SaveFolder);
            UnityEngine.Random.InitState(seed);
        }

        /// <summary>Runs host commands, one a line, and returns what they print.</summary>
        protected string Run(params string[] lines)
        {
            string output = "";
            foreach (string line in lines)
            {
                output += GameHost.Game.Run(line);
            }
            return output;
        }

        protected static Player Player
        {
            get { return global::Player.GetInstance(); }
        }

        public void Dispose()
        {
            Assert.Empty(Engine.Errors);
            Engine.Reset();
            if (Directory.Exists(SaveFolder))
            {
                Directory.Delete(SaveFolder, true);
            }
        }
    }
}

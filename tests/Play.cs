using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>A game on a fresh data folder, played through the player's own scenes and commands.</summary>
    public sealed class Play : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "escape-room-tests", Guid.NewGuid().ToString("N"));
        public GamePlayer Player { get; private set; }
        public string Screen { get; private set; }
        readonly SystemLanguage language;
        readonly int width, height;

        public Play(SystemLanguage language = SystemLanguage.Japanese, int width = 640, int height = 1136)
        {
            this.language = language;
            this.width = width;
            this.height = height;
            Restart();
        }

        /// <summary>Quits and starts the player again on the same data folder.</summary>
        public Play Restart()
        {
            Player = new GamePlayer(Folder, language, width, height);
            Screen = Player.Render();
            return this;
        }

        /// <summary>Saves the progress set so far at this spot, past the tutorial and instructions, and restarts.</summary>
        public Play Saved(int spot)
        {
            Data.SeeTutorial = true;
            Data.ConfirmHintInstruction = true;
            Data.ConfirmAdHintInstruction = true;
            Data.CurrentSpot = spot;
            Data.Save();
            return Restart();
        }

        public static DataModel Data => DataModel.Instance;
        public MainViewModel Main => Player.Find<MainViewModel>();
        public bool Shown(string name) => Player.Find(name)?.activeInHierarchy == true;

        /// <summary>Runs a script of commands: "T x,y,w,h" touches a tap area's centre, "C name*n" clicks n times,
        /// "D" closes the instructions that show.</summary>
        public string Run(string script)
        {
            foreach (var line in script.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                if (line.StartsWith("T "))
                {
                    var r = line.Substring(2).Split(',').Select(float.Parse).ToArray();
                    Touch(r[0] + r[2] / 2, r[1] + r[3] / 2);
                }
                else if (line.StartsWith("C "))
                {
                    var parts = line.Substring(2).Split('*');
                    for (var i = 0; i < (parts.Length > 1 ? int.Parse(parts[1]) : 1); i++) Click(parts[0].Trim());
                }
                else if (line == "D")
                {
                    Dismiss();
                }
                else
                {
                    Screen = Player.Execute(line);
                }
                Assert.DoesNotContain("Error:", Screen);
            }
            return Screen;
        }

        public string Click(string name)
        {
            var why = Player.Click(name);
            Assert.True(why == null, why);
            return Screen = Player.Render();
        }

        /// <summary>A touch at a point of the spot's tap area (README: how tap-area points map to pixels).</summary>
        public string Touch(float x, float y)
        {
            var scale = height / 1136f;
            var message = Player.Tap(width / 2f + (x * 1.0546875f - 270) * scale, height / 2f + (315 - y * 1.0546875f) * scale);
            Assert.Equal(string.Empty, message);
            return Screen = Player.Render();
        }

        /// <summary>Title, New Game, Opening and the tutorial, into the room.</summary>
        public string NewGame() => Run("C NewGame\nC Next\nC TutorialNext\nC TutorialClose");

        /// <summary>Closes the first-time instructions that show.</summary>
        public void Dismiss()
        {
            foreach (var close in new[] { "HintInstructionClose", "AdHintInstructionClose", "CameraInstructionClose" })
            {
                if (Shown(close)) Click(close);
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Folder, true); }
            catch (IOException) { }
        }
    }
}

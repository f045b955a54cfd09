using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameTests
{
    /// <summary>Starts the game in the Host with its own PlayerPrefs folder, as a new player.</summary>
    public abstract class Play : IDisposable
    {
        protected readonly Host Host;
        readonly string dataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        /// <summary>The data folder of the game's server stand-in, reached through the standard proxy setting.</summary>
        protected static readonly string ServerData = Path.Combine(Path.GetTempPath(), "game-test-server");

        static Play()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Environment.SetEnvironmentVariable("http_proxy", "http://localhost:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            new Thread(() => GameServer.Program.Serve(listener, ServerData)) { IsBackground = true }.Start();
        }

        protected Play()
        {
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", dataDir);
            Engine.Printer = null;
            Host = new Host();
        }

        /// <summary>The test's data folder goes when it ends.</summary>
        public void Dispose()
        {
            if (Directory.Exists(dataDir)) Directory.Delete(dataDir, true);
        }

        protected void Start(string scene, params string[] actions)
        {
            Host.Start(scene);
            Host.Run(actions);
        }

        /// <summary>From the first scene into the main room, with a name typed.</summary>
        protected void EnterMainRoom(params string[] actions)
        {
            Start("intro", "type Nombretx Ana", "press BtnJugar", "wait 1");
            Host.Run(actions);
        }

        protected static GameObject Find(string name) { return Host.Find(name, true); }
        /// <summary>The text an object shows: its own Text, else its first child's.</summary>
        protected static string TextOf(string name) { return Find(name).GetComponentInChildren<UnityEngine.UI.Text>().text; }
        protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
        protected static bool Printed(string line) { return Engine.Printed.Contains(line); }
        protected static int Count(string line) { return Engine.Printed.Count(l => l == line); }
    }
}

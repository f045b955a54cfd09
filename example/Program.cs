using System;
using System.IO;
using UnityEngine;

namespace GameHost
{
    /// <summary>Starts the game at its first scene and takes actions, one a line, from a file or standard input.</summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            var host = new Host();
            host.Start();
            using (TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In)
            {
                string line;
                while (!Engine.HasQuit && (line = input.ReadLine()) != null) host.Do(line);
            }
            Engine.Quit();
            return 0;
        }
    }
}

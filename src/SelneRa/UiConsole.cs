using System;
using System.Collections.Generic;
using UnityEngine;

namespace SelneRa
{
    /// <summary>
    /// The debug console: the first word of a typed line selects the IConsole registered under it, the other
    /// words are its arguments; answers are written out line by line.
    /// </summary>
    public static class UiConsole
    {
        private static Dictionary<string, IConsole> mCommands = new Dictionary<string, IConsole>();

        /// <summary>
        /// A later registration under the same name replaces the earlier one.
        /// </summary>
        public static void Register(string inCommand, IConsole inHandler)
        {
            mCommands[inCommand] = inHandler;
        }

        public static void WriteLine(string inLine)
        {
            Console.WriteLine(inLine);
        }

        /// <summary>
        /// A command typed without arguments shows its help. A handler that throws is logged, as the engine
        /// logs an exception from any callback, and the console goes on.
        /// </summary>
        public static void Execute(string inLine)
        {
            string[] words = inLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            IConsole handler;
            if (words.Length == 0)
            {
                return;
            }
            if (!mCommands.TryGetValue(words[0], out handler))
            {
                WriteLine("Unknown command : " + words[0]);
                return;
            }
            string[] args = new string[words.Length - 1];
            Array.Copy(words, 1, args, 0, args.Length);
            try
            {
                if (args.Length == 0)
                {
                    handler.OnHelp();
                }
                else
                {
                    handler.OnExecute(args, words[0]);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}

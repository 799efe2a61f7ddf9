/*
 * Splits the whole process command line on '/' and hands each piece to the callback as a command
 * and an optional subcommand, so the caller decides what each switch means.
 */
using System;

// Commandline Parser

namespace MiveTra.Utils
{
    /// <summary>
    /// This parser separetes the blocks on '/' char and builds the command/value
    /// pair. Each slashcommand could have a subcommand, seperated with a space.
    /// Example:
    /// run.exe /command /command subcommand
    ///
    /// result
    ///   item1 = command
    ///   item2 = ""
    ///
    ///   item1 = command
    ///   item2 = subcommand
    /// </summary>
    public static class CommandlineParser
    {
        public static void Parse(Action<string, string> ExecuteCommand)
        {
            // proof all parameters
            string[] x = Environment.CommandLine.Split('/');
            foreach (string s in x)
            {
                // check subcommands
                string[] y = s.Split(' ');
                // For run.exe /a /b x y the callback gets ("run.exe", ""), ("a", ""), ("b", "x").
                // The first call carries the program part, and words after the first subcommand
                // are dropped.
                string cmd = y[0].Trim();
                string sub = y.Length == 1 ? "" : y[1].Trim();
                ExecuteCommand(cmd, sub);
            }
        }
    }
}

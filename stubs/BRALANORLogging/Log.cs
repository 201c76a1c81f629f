/*
 * REPLACEMENT for the BRALANORLogging library, which cannot be had here, with only the members
 * that APKReport calls. Each call appends a line to Log.txt in the application's base directory;
 * Notify and ShowWarning also write the message to standard error in place of a message box,
 * which would block an unattended run.
 */
using System;
using System.IO;

namespace BRALANORLogging
{
    public static class Log
    {
        public enum PolicyType
        {
            Notify,
            NoNotify
        }

        public static void HandleError(Exception ex, PolicyType policy, string title = "")
        {
            Write(policy.ToString(), title, ex.Message, policy == PolicyType.Notify);
        }

        public static void ShowWarning(string message)
        {
            Write("Warning", "", message, true);
        }

        private static void Write(string kind, string title, string message, bool notify)
        {
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log.txt"),
                string.Format("{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\t{3}{4}", DateTime.Now, kind, title, message, Environment.NewLine));
            if (notify)
                Console.Error.WriteLine(message);
        }
    }
}

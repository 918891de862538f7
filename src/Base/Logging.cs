/*
 * Writes messages with a fixed prefix through Debug.WriteLine, whose calls are dropped from builds
 * without the DEBUG symbol, so release builds log nothing.
 */
using System;

namespace Priritia.DesktopSearch.ShellContextMenu.Base
{
    internal static class Logging
    {
        public static void Log(string message)
        {
            global::System.Diagnostics.Debug.WriteLine("Priritia Shell Menu: " + message);
        }

        public static void LogError(string message, Exception exception = null)
        {
            global::System.Diagnostics.Debug.WriteLine("Priritia Shell Menu: " + message, exception);
        }
    }
}

/*
 * Logging contract with a settable module name and info, warning and error methods.
 */
using System;

namespace LogManager
{
    public interface ILogger
    {
        string ModuleName { get; set; }

        void Error(Exception ex, string message);

        void Error(string message);

        void Info(string message);

        void Warning(string message);
    }
}

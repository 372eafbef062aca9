using System;
using Resto.Front.Api;

namespace NinjectKernel.Modules.Models
{
    /// <summary>
    /// Implements ILog without a running terminal: each entry is written to the console, the way
    /// NonContextOperationService writes its messages.
    /// </summary>
    public class NonContextLog : ILog
    {
        public void Info(string message)
        {
            Console.WriteLine("[LOG][INFO] " + message);
        }

        public void Warn(string message)
        {
            Console.WriteLine("[LOG][WARN] " + message);
        }

        public void Error(string message)
        {
            Console.WriteLine("[LOG][ERROR] " + message);
        }

        public void Error(string message, Exception exception)
        {
            Console.WriteLine("[LOG][ERROR] " + message + "\n        exception: " + exception);
        }
    }
}

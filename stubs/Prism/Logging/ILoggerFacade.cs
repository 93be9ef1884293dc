// Stand-in for Prism.Logging (Prism.Core 7.x, not served here): the logger the app resolves from the container.
using System.Diagnostics;

namespace Prism.Logging
{
    public enum Category
    {
        Debug,
        Exception,
        Info,
        Warn
    }

    public enum Priority
    {
        None,
        High,
        Medium,
        Low
    }

    public interface ILoggerFacade
    {
        void Log(string message, Category category, Priority priority);
    }

    /// <summary>The logger Prism registers: writes to the trace listeners.</summary>
    public class DebugLogger : ILoggerFacade
    {
        public void Log(string message, Category category, Priority priority)
        {
            Trace.WriteLine($"{category.ToString().ToUpperInvariant()}: {message}. Priority: {priority}.");
        }
    }
}

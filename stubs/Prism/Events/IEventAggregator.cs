// Stand-in for Prism.Events (Prism.Core 7.x, not served here): the callers only import the namespace; nothing of it is used.
namespace Prism.Events
{
    public interface IEventAggregator
    {
    }
}

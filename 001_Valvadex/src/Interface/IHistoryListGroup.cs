/*
 * Empty marker interface shared by both kinds of history card group.
 */
namespace Valvadex.Interface
{
    public interface IHistoryListGroup
    {
    }
}

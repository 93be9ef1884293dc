// Stand-in for Xam.Plugin.Connectivity (not served here): the phone is always online.
namespace Plugin.Connectivity
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }

    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; } = new AlwaysConnected();

        private sealed class AlwaysConnected : IConnectivity
        {
            public bool IsConnected => true;
        }
    }
}

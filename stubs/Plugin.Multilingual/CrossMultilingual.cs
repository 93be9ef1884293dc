// Stand-in for Plugin.Multilingual (not served here): the device culture is the process's UI culture.
using System.Globalization;

namespace Plugin.Multilingual
{
    public interface IMultilingual
    {
        CultureInfo DeviceCultureInfo { get; }
    }

    public static class CrossMultilingual
    {
        public static IMultilingual Current { get; } = new ProcessCulture();

        private sealed class ProcessCulture : IMultilingual
        {
            public CultureInfo DeviceCultureInfo => CultureInfo.CurrentUICulture;
        }
    }
}

// The older generation's resource ids BaseActivity names (the Android resource files are not in the repo).
namespace Valvadex.Core.Droid
{
    public partial class Resource
    {
        public class Layout
        {
            /// <summary>
            /// These are const, so callers compile the values in; changing one needs every reading
            /// assembly rebuilt.
            /// </summary>
            public const int Tabbar = 2131492865; // 0x7F0C0001
            public const int Toolbar = 2131492866; // 0x7F0C0002
        }
    }
}

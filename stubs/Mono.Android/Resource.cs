// Stand-in for Mono.Android's framework resource ids Android.Resource (not served here): the ids the callers name.
namespace Android
{
    public sealed class Resource
    {
        public sealed class Attribute
        {
            public const int StateChecked = 16842912;
            public const int StateEnabled = 16842910;
        }

        public sealed class Id
        {
            public const int Background = 16908288;
            public const int Progress = 16908301;
        }
    }
}

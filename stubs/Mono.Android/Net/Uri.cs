// Stand-in for Mono.Android's Android.Net.Uri (not served here): a parsed URI string with its encoded path and query.
namespace Android.Net
{
    public sealed class Uri : Java.Lang.Object
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
            var rest = text;
            var hash = rest.IndexOf('#');
            if (hash >= 0)
            {
                rest = rest.Substring(0, hash);
            }

            var question = rest.IndexOf('?');
            if (question >= 0)
            {
                EncodedQuery = rest.Substring(question + 1);
                rest = rest.Substring(0, question);
            }

            var colon = rest.IndexOf(':');
            var slash = rest.IndexOf('/');
            // An opaque URI such as mailto:x gets the path x here; Android gives an opaque URI a
            // null encoded path.
            if (colon > 0 && (slash < 0 || colon < slash))
            {
                rest = rest.Substring(colon + 1);
            }

            if (rest.StartsWith("//"))
            {
                var pathStart = rest.IndexOf('/', 2);
                rest = pathStart < 0 ? "" : rest.Substring(pathStart);
            }

            EncodedPath = rest.Length == 0 ? null : rest;
        }

        public string EncodedPath { get; }

        public string EncodedQuery { get; }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return _text;
        }
    }
}

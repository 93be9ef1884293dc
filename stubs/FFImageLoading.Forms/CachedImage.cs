// Stand-in for Xamarin.FFImageLoading.Forms (not served here): a cached image is a plain Forms Image.
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty DownsampleToViewSizeProperty =
            BindableProperty.Create(nameof(DownsampleToViewSize), typeof(bool), typeof(CachedImage), false);

        public bool DownsampleToViewSize
        {
            get { return (bool)GetValue(DownsampleToViewSizeProperty); }
            set { SetValue(DownsampleToViewSizeProperty, value); }
        }

        public bool InvalidateLayoutAfterLoaded { get; set; }
    }
}

namespace FFImageLoading.Forms.Droid
{
    public static class CachedImageRenderer
    {
        /// <summary>
        /// Does nothing here; the real call sets up the Android renderer.
        /// </summary>
        public static void Init(bool? enableFastRenderer)
        {
        }
    }
}

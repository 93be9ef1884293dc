/*
 * A gesture-aware image that acts as a button. On touch-down it shows PressedImageSource and sets
 * IsPressed, and on touch-up it shows NormalImageSource and clears IsPressed. Source keeps
 * whatever was assigned directly until the first touch.
 */
using MR.Gestures;
using Xamarin.Forms;
using Image = MR.Gestures.Image;

namespace Valvadex.UserControls
{
    public class ImageButton : Image
    {
        public static readonly BindableProperty NormalImageSourceProperty = BindableProperty.Create(
        "NormalImageSource",
        typeof(ImageSource),
        typeof(ImageButton),
        null,
        BindingMode.OneWay);

        public ImageSource PressedImageSource
        {
            get { return (ImageSource)GetValue(PressedImageSourceProperty); }
            set { SetValue(PressedImageSourceProperty, value); }
        }
        public ImageSource NormalImageSource
        {
            get { return (ImageSource)GetValue(NormalImageSourceProperty); }
            set { SetValue(NormalImageSourceProperty, value); }
        }
        public static readonly BindableProperty PressedImageSourceProperty = BindableProperty.Create(
       "PressedImageSource",
       typeof(ImageSource),
       typeof(ImageButton),
       null,
       BindingMode.OneWay);

        public static readonly BindableProperty IsGpsActiveProperty = BindableProperty.Create(
        "IsGpsActive",
        typeof(bool),
        typeof(ImageButton),
        null,
        BindingMode.OneWay);

        public bool IsGpsActive
        {
            get { return (bool)GetValue(IsGpsActiveProperty); }
            set { SetValue(IsGpsActiveProperty, value); }
        }

        public static readonly BindableProperty IsVoiceActiveProperty = BindableProperty.Create(
       "IsVoiceActive",
       typeof(bool),
       typeof(ImageButton),
       null,
       BindingMode.OneWay);

        public bool IsVoiceActive
        {
            get { return (bool)GetValue(IsVoiceActiveProperty); }
            set { SetValue(IsVoiceActiveProperty, value); }
        }

        public static readonly BindableProperty IsPressedProperty = BindableProperty.Create(
        "IsPressed",
        typeof(bool),
        typeof(ImageButton),
        false,
        BindingMode.OneWay);

        public bool IsPressed
        {
            get { return (bool)GetValue(IsPressedProperty); }
            set { SetValue(IsPressedProperty, value); }
        }
        /// <summary>
        /// Down and Up come from the MR.Gestures base image.
        /// </summary>
        public ImageButton()
        {
            Down += OnDown;
            Up += OnUp;
        }

        /// <summary>
        /// IsPressed is set after the image swap, so bindings see the pressed image already in
        /// place.
        /// </summary>
        private void OnDown(object sender, DownUpEventArgs e)
        {
            Source = PressedImageSource;
            IsPressed = true;
        }
        private void OnUp(object sender, DownUpEventArgs e)
        {
            Source = NormalImageSource;
            IsPressed = false;
        }

    }
}

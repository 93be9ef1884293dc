/*
 * Shows a short-lived popup with text, an optional image and an optional spinner, and removes
 * itself after a delay once its appearing animation ends. The constructor pushes its arguments
 * through the property setters, which copy each value onto the named XAML controls, so
 * InitializeComponent has to run first. A loading popup skips the timer and stays up until other
 * code removes it or the back button closes it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System.Threading.Tasks;
using System.Linq;

namespace Valvadex.UIComponents.PopupPages
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ToastPopupPage : PopupPage
	{
        string _mainText;
        int _duration;
        ImageSource _toastImageSource;
        int _imageHeight;
        bool _isImageVisible;
        bool _isLoadingPopup;

        public EventHandler AnimationFinishedEvent;
        TaskCompletionSource<bool> _animationPlayed;

        public string MainText
        {
            get
            {
                return _mainText;
            }
            set
            {
                _mainText = value;
                ToastLabel.Text = MainText;
            }
        }
        public int Duration { 
            get
            {
                return _duration;
            }
            set
            {
                _duration = value;
            }
        }
        public ImageSource ToastImageSource { 
            get
            {
                return _toastImageSource;
            }
            set
            {
                _toastImageSource = value;
                ToastImage.Source = ToastImageSource;
            }
        }
	    public int ImageHeight
	    {
	        get { return _imageHeight; }
	        set
	        {
	            _imageHeight = value;
	            ToastImage.HeightRequest = ImageHeight;
                // A height of 0 leaves the image's XAML visibility as it was; any other height
                // makes the image visible.
                if(ImageHeight != 0)
                {
                    ToastImage.IsVisible = true;
                }
	        }
	    }

		public ToastPopupPage (string mainText = "", int duration = 2000, ImageSource toastImageSource = null, int imageHeight = 0, bool isLoadingPopup = false)
		{
			InitializeComponent ();
		    MainText = mainText;
		    Duration = duration;
		    ToastImageSource = toastImageSource;
		    ImageHeight = imageHeight;
		    _isLoadingPopup = isLoadingPopup;
            Spinner.IsVisible = _isLoadingPopup;
		}

	    private async void ToastDelay(int millis)
	    {
	        await Task.Delay(millis);
	        // The page may already have been closed by the back button or other code during the
	        // wait, so it is removed only while it is still on the popup stack.
	        if (PopupNavigation.Instance.PopupStack.Contains(this))
	        {
	            await PopupNavigation.Instance.RemovePageAsync(this, true);
	        }
	    }

	    protected override async void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
            // With the default duration of 2000, a non-loading toast is removed two seconds after
            // its appearing animation finishes.
            if(!_isLoadingPopup)
            {
                ToastDelay(Duration);
            }
        }
		
		private async void CloseCommand()
		{
			await PopupNavigation.PopAsync(true);
		}	
	
	    protected override bool OnBackButtonPressed()
	    {
	        CloseCommand();
		    return true;
	    }
	}
}

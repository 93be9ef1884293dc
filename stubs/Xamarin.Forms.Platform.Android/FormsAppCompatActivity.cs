// Stand-in for Xamarin.Forms.Platform.Android's FormsAppCompatActivity (not served here): the activity that hosts the Forms application and passes its lifecycle on.
using System;
using Android.App;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        private Xamarin.Forms.Application _application;
        private bool _sleeping;

        public static int TabLayoutResource { get; set; }

        public static int ToolbarResource { get; set; }

        // Makes the application current and starts it.
        protected void LoadApplication(Xamarin.Forms.Application application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            Xamarin.Forms.Application.Current = application;
            application.SendStart();
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (_sleeping)
            {
                _sleeping = false;
                _application?.SendResume();
            }
        }

        protected override void OnPause()
        {
            base.OnPause();
            if (_application != null && !_sleeping)
            {
                _sleeping = true;
                _application.SendSleep();
            }
        }

        // The back key goes to the page on screen first; the activity finishes only if the page leaves it.
        public override void OnBackPressed()
        {
            if (_application?.VisiblePage?.SendBackButtonPressed() == true)
            {
                return;
            }

            base.OnBackPressed();
        }
    }
}

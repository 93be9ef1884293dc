/*
 * Shows a share page whose image file path depends on the platform and on a stored dark-background
 * preference, and lets the user switch that preference from an action sheet. Bindable properties
 * carry page state to the XAML: IsDarkFlag mirrors PreferencesHelper.IsDark, FilePath names the
 * image file, and IsGeoVisible is toggled around each path rebuild. Picking a background updates
 * the preference, copies it into IsDarkFlag and sets IsDone to false, while setting IsDone to true
 * through its property rebuilds the path.
 */
using System;
using System.IO;
using Xamarin.Essentials;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Valvadex.Services;
using Valvadex.Services.Preferences;
using Valvadex.TextResources;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SharePage : ContentPage
    {
        #region Bindable propertiesZone

        /// <summary>
        /// Declared two-way, so a bound control can write the flag back; this code sets it only
        /// from PreferencesHelper.IsDark.
        /// </summary>
        public static readonly BindableProperty IsDarkFlagProperty = BindableProperty.Create(propertyName: "IsDarkFlag", returnType: typeof(bool), declaringType: typeof(SharePage), defaultValue: (bool)false, defaultBindingMode: BindingMode.TwoWay);

        public bool IsDarkFlag
        {
            get => (bool)GetValue(IsDarkFlagProperty);
            set => SetValue(IsDarkFlagProperty, value);
        }

        public static readonly BindableProperty IsDoneProperty = BindableProperty.Create(propertyName: "IsDone", returnType: typeof(bool), declaringType: typeof(SharePage), defaultValue: (bool)false, defaultBindingMode: BindingMode.TwoWay);

        public bool IsDone
        {
            get => (bool)GetValue(IsDoneProperty);
            set
            {
                SetValue(IsDoneProperty, value);
                // Runs on every assignment through this property; when the new value is true,
                // AddImageToView then recomputes FilePath and sets IsGeoVisible back to false.
                IsGeoVisible = true;
                if (IsDone)
                {
                    AddImageToView();
                }
            }
        }

        public static readonly BindableProperty IsGeoVisibleProperty = BindableProperty.Create(propertyName: "IsGeoVisible", returnType: typeof(bool), declaringType: typeof(SharePage), defaultValue: (bool)true, defaultBindingMode: BindingMode.OneWay);

        public bool IsGeoVisible
        {
            get => (bool)GetValue(IsGeoVisibleProperty);
            set => SetValue(IsGeoVisibleProperty, value);
        }

        public static readonly BindableProperty FilePathProperty = BindableProperty.Create(propertyName: "FilePath", returnType: typeof(string), declaringType: typeof(SharePage), defaultValue: (string)"", defaultBindingMode: BindingMode.OneWay);


        public string FilePath
        {
            get => (string)GetValue(FilePathProperty);
            set => SetValue(FilePathProperty, value);
        }


        #endregion


        public SharePage()
        {
            InitializeComponent();
            // The path is built before IsGeoVisible is set to true, so after construction
            // IsGeoVisible ends up true even though AddImageToView set it to false.
            AddImageToView();
            IsGeoVisible = true;
            IsDarkFlag = PreferencesHelper.IsDark;

            // Applies the 1400 height only when the major version is 7 or lower and the minor is
            // not 1, so 7.0 gets it while 7.1 and 8.0 do not.
            if (DeviceInfo.Version.Major <= 7)
            {
                if (DeviceInfo.Version.Minor != 1)
                {
                    ShareImageGrid.HeightRequest = 1400;
                }
            }

        }

        private void AddImageToView()
        {
            // Reset first so that on a platform other than Android or iOS the path stays empty.
            FilePath = "";

            if (Device.RuntimePlatform == "Android")
            {
                // With the dark preference on, the Android file becomes RunspectDark.png instead
                // of Runspect.png in the pictures folder.
                string isDarkString = PreferencesHelper.IsDark ? "Dark" : "";
                FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures) + "/Runspect" + isDarkString + ".png");

            }

            if (Device.RuntimePlatform == "iOS")
            {

                FilePath = Path.Combine(FileSystem.CacheDirectory + "/Runspect.png");
            }
            IsGeoVisible = false;
        }

        private async void EditBackGroundButton_OnClicked(object sender, EventArgs e)
        {
            string[] buttonNames = {
                TextResource.SharePage_SheetLightBackground,
                TextResource.SharePage_SheetDarkBackground
            };

            try
            {
                string actionSheet = await DisplayActionSheet(TextResource.SharePage_ButtonEditBackground, TextResource.Common_Cancel, null,
                    buttonNames);

                // A null result is handled like Cancel and leaves the page state untouched.
                if (actionSheet == TextResource.Common_Cancel || actionSheet == null)
                {
                    return;
                }

                if (actionSheet == buttonNames[1])
                {
                    PreferencesHelper.IsDark = true;

                }

                if (actionSheet == buttonNames[0])
                {
                    PreferencesHelper.IsDark = false;
                }

                IsDarkFlag = PreferencesHelper.IsDark;
                // Assigning false still runs the IsDone setter, which makes IsGeoVisible true
                // without rebuilding the path.
                IsDone = false;
            }
            catch (Exception exception)
            {
                Console.WriteLine("ActionSheet exception :" + exception);
                // The exception is logged and rethrown; in an async void handler it surfaces on
                // the synchronization context, not to a caller.
                throw;
            }
        }
    }
}

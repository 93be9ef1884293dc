/*
 * Hosts the Xamarin.Forms app on Android for a derived activity, which supplies the run-monitor
 * service type and an optional theme. OnCreate sets the layout resources and bottom-bar styling,
 * then initializes Forms and the renderer libraries. It then creates the Bluetooth LE adapter once
 * and stores it on MainApplication. StartApp runs later, from the derived class: it passes that
 * adapter to the platform initializer, picks a start page from a deep-link URI, applies the theme
 * and loads the app. Permission and activity results are forwarded to the plugins that handle
 * them.
 */
using System;

using Android.Content.Res;
using Android.Graphics;
using Naxam.Controls.Platform.Droid;
using Plugin.Permissions;
using nexus.protocols.ble;
using Xamarin.Forms;
using FFImageLoading.Forms.Droid;
using OxyPlot.Xamarin.Forms.Platform.Android;
using CarouselView.FormsPlugin.Android;
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.OS;
using Valvadex.Core.Services;
using Plugin.CurrentActivity;
using Color = Android.Graphics.Color;

namespace Valvadex.Core.Droid
{
    public abstract class BaseActivity : FormsAppCompatActivity
    {
        /// <summary>
        /// Service type used to build the Intent that starts or stops run monitoring.
        /// </summary>
        public abstract Type TypeOfRunMonitor { get; }
        public abstract ResourceDictionary Theme   { get; }

        protected override void OnCreate(Bundle bundle)
        {
            // Set before base.OnCreate, because the Forms AppCompat activity reads these layouts
            // while it is being created.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            // Styles the static bottom-tab renderer before Forms is initialized and before any
            // tabbed page is rendered.
            InitializeBottomBar();

            base.OnCreate(bundle);

            Xamarin.Forms.Forms.Init(this, bundle);
            CachedImageRenderer.Init(true);
            CarouselViewRenderer.Init();
            PlotViewRenderer.Init();

            // The adapter lives on the Application object, so it is created only once per process.
            // A recreated activity, such as after rotation, reuses it instead of calling Init
            // again.
            if (Application is MainApplication mainApplication)
            {
                if (mainApplication.BleAdapter == null)
                {
                    BluetoothLowEnergyAdapter.Init(this);
                    var _bleAdapter = BluetoothLowEnergyAdapter.ObtainDefaultAdapter(ApplicationContext);
                    mainApplication.BleAdapter = _bleAdapter;
                }
            }
        }

        /// <summary>
        /// Must run after OnCreate, since it reads the adapter stored there. The initializer
        /// receives the adapter before App is built, so its RegisterTypes can register it in the
        /// container.
        /// </summary>
        protected void StartApp(BaseInitializer initializer, Android.Net.Uri uri)
        {
            if (Application is MainApplication mainApplication)
            {
                if (mainApplication.BleAdapter != null)
                {
                    initializer.BleAdapter = mainApplication.BleAdapter;
                }
            }

            App app = null;

            if (uri == null)
            {
                app = new App(initializer);
            }
            else
            {
                string navigator = "";
                Core.NavigationParams.BaseNavigationParam param = null;

                
                // Only the /password_reset path selects a start page. Any other URI leaves
                // navigator empty and param null when App is constructed.
                if (uri.EncodedPath == "/password_reset")
                {
                    navigator = nameof(Valvadex.Core.Views.PasswordResetPage);
                    // Strips the key and then every remaining '=' character; for example, the
                    // query token=ab12== gives ab12.
                    param = new NavigationParams.PasswordResetNavigationParam() { Token = uri.EncodedQuery.Replace("token=", "").Replace("=", "") };
                    param.Transition = UserControl.TransitionType.Push;
                }

                app = new App(initializer, navigator, param);
            }
            if (Theme != null)
            {
                app.SetTheme(Theme);
            }

            LoadApplication(app);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // Forwards the result so that permission requests made through the permissions plugin
            // can complete.
            PermissionsImplementation.Current.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
        protected override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Lets the BLE library handle results of activities it started.
            BluetoothLowEnergyAdapter.OnActivityResult(requestCode, resultCode, data);
        }

        protected virtual void InitializeBottomBar()
        {
            // Android uses the first matching state set. Checked items get white and other enabled
            // items get grey; swapping the rows would turn every enabled item grey, including
            // checked ones.
            ColorStateList navigationColor = new ColorStateList(
                        new int[][]
                        {
                            new int[]{ Android.Resource.Attribute.StateChecked },
                            new int[]{ Android.Resource.Attribute.StateEnabled }
                        },
                        new int[]{
                            (int)(new Color(255,255,255)),
                            (int)(new Color(161,161,161))
                        });

            BottomTabbedRenderer.ItemAlign = ItemAlignFlags.Center;                   
            BottomTabbedRenderer.ItemTextColor = navigationColor;
            BottomTabbedRenderer.ItemIconTintList = navigationColor;
            BottomTabbedRenderer.BottomBarHeight = 50;
            BottomTabbedRenderer.BackgroundColor = (Color)new Color(10,10,10);
            BottomTabbedRenderer.IconSize = 22;
            BottomTabbedRenderer.FontSize = 10;
        }
    }
}

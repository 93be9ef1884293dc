/*
 * Builds the device page in code: toolbar actions, a tappable card that shows either an add-device
 * prompt or the registered device, and settings rows whose enabled state and labels follow
 * view-model bindings through data triggers.
 */
using System;
using Valvadex.Converters;
using Valvadex.Helpers;
using Valvadex.UIComponents;
using Valvadex.UserControls;
using Prism.Mvvm;
using XamEffects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyDevicePage : ContentPage {
        private void InitializeComponent() {
            var negateBooleanConverter = new NegateBooleanConverter();
            Resources = new ResourceDictionary();
            Resources.Add("NegateBooleanConverter", negateBooleanConverter);

            Title = Translate("Common_MyDevice");
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.NavigationPage.PrefersLargeTitlesProperty, false);
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            SetValue(ViewModelLocator.AutowireViewModelProperty, (bool?)true);
            BackgroundColor = GetResource<Color>("Color.Background.High");
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, true);

            var deleteToolbarItem = new BindableToolbarItem();
            deleteToolbarItem.SetBinding(MenuItem.CommandProperty, "DeleteDeviceCommand");
            deleteToolbarItem.SetBinding(BindableToolbarItem.IsVisibleProperty, "HasRegisteredDevice");
            deleteToolbarItem.Text = Translate("Common_Delete");
            ToolbarItems.Add(deleteToolbarItem);

            var closeToolbarItem = new BindableToolbarItem();
            closeToolbarItem.SetBinding(MenuItem.CommandProperty, "CloseModalCommand");
            closeToolbarItem.SetBinding(BindableToolbarItem.IsVisibleProperty, "IsCloseMenuVisible");
            closeToolbarItem.Text = Translate("Common_DialogClose");
            ToolbarItems.Add(closeToolbarItem);

            var rootLayout = new StackLayout {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                BackgroundColor = GetResource<Color>("Color.Background.Low"),
                Orientation = StackOrientation.Vertical,
                Spacing = 0
            };

            var topDivider = new BoxView {
                BackgroundColor = GetResource<Color>("Color.Divider"),
                HeightRequest = 1,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            rootLayout.Children.Add(topDivider);

            var scrollView = new ScrollView {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var contentLayout = new StackLayout {
                Orientation = StackOrientation.Vertical,
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            // Header with title and tutorial link
            var headerLayout = new StackLayout {
                Padding = new Thickness(16, 21, 16, 11),
                Orientation = StackOrientation.Horizontal
            };

            var titleLabel = new Label {
                FontAttributes = FontAttributes.Bold,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = Translate("Common_MyDevice"),
                TextColor = GetResource<Color>("Color.Text.Default"),
                VerticalOptions = LayoutOptions.CenterAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            headerLayout.Children.Add(titleLabel);

            var howToConnectButton = new ExtendedButton();
            howToConnectButton.SetBinding(Button.CommandProperty, "OpenTutorialPageCommand");
            howToConnectButton.FontAttributes = FontAttributes.Bold;
            howToConnectButton.FontSize = 16;
            howToConnectButton.HeightRequest = 30;
            howToConnectButton.HorizontalOptions = LayoutOptions.EndAndExpand;
            howToConnectButton.Style = GetResource<Style>("TextButtonStyle");
            howToConnectButton.Text = Translate("MyDevicePage_LabelHowToConnect");
            howToConnectButton.TextColor = GetResource<Color>("Color.Text.Theme");
            howToConnectButton.VerticalOptions = LayoutOptions.Center;
            headerLayout.Children.Add(howToConnectButton);

            contentLayout.Children.Add(headerLayout);

            // Device card
            var deviceFrame = new Frame {
                Margin = new Thickness(16, 0, 16, 15),
                BackgroundColor = GetResource<Color>("Color.Background.High"),
                BorderColor = GetResource<Color>("Color.Divider"),
                CornerRadius = 12,
                HasShadow = false,
                HeightRequest = 256
            };

            var deviceGrid = new Grid {
                Margin = new Thickness(0),
                Padding = new Thickness(0, 14, 0, 14)
            };
            deviceGrid.SetBinding(Commands.TapProperty, "OpenDeviceScanDialogCommand");
            deviceGrid.HeightRequest = 256;

            var addDeviceLayout = new StackLayout {
                HorizontalOptions = LayoutOptions.Center
            };
            addDeviceLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasRegisteredDevice", converter: negateBooleanConverter));
            addDeviceLayout.Orientation = StackOrientation.Vertical;
            addDeviceLayout.Spacing = 11;
            addDeviceLayout.VerticalOptions = LayoutOptions.Center;

            var addDeviceImage = new Image {
                Aspect = Aspect.AspectFit,
                HeightRequest = 44,
                Source = ImageSource.FromFile("add_device"),
                WidthRequest = 44
            };
            addDeviceLayout.Children.Add(addDeviceImage);

            var addDeviceLabel = new Label {
                FontAttributes = FontAttributes.Bold,
                FontSize = 17,
                Text = Translate("MyDevicePage_LabelAddNewDevice"),
                TextColor = GetResource<Color>("Color.Text.Default")
            };
            addDeviceLayout.Children.Add(addDeviceLabel);

            deviceGrid.Children.Add(addDeviceLayout);

            var deviceInfoLayout = new StackLayout {
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            deviceInfoLayout.SetBinding(VisualElement.IsVisibleProperty, "HasRegisteredDevice");
            deviceInfoLayout.Orientation = StackOrientation.Vertical;
            deviceInfoLayout.Spacing = 4;
            deviceInfoLayout.VerticalOptions = LayoutOptions.CenterAndExpand;

            DeviceImage = new ExtendedImage();
            DeviceImage.HeightRequest = 180;
            DeviceImage.SetBinding(Image.SourceProperty, new Binding("RegisteredDeviceImageSource", BindingMode.OneWay));
            DeviceImage.SetValue(ExtendedImage.TrueAspectProperty, AspectEx.Uniform);
            DeviceImage.WidthRequest = 180;
            deviceInfoLayout.Children.Add(DeviceImage);

            var deviceNameLabel = new Label {
                FontAttributes = FontAttributes.Bold,
                FontSize = 17,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            deviceNameLabel.SetBinding(Label.TextProperty, "RegisteredDevice.DisplayName");
            deviceNameLabel.TextColor = GetResource<Color>("Color.Text.Default");
            deviceInfoLayout.Children.Add(deviceNameLabel);

            var deviceIdLabel = new Label {
                FontSize = 13,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                TextColor = GetResource<Color>("Color.Text.Alternative")
            };
            var deviceIdText = new FormattedString();
            deviceIdText.Spans.Add(new Span { Text = Translate("MyDevicePage_LabelUuid") });
            deviceIdText.Spans.Add(new Span { Text = ": " });
            var deviceIdSpan = new Span();
            deviceIdSpan.SetBinding(Span.TextProperty, new Binding("RegisteredDevice.DeviceIdString") { FallbackValue = "XXXXXXXX-XXXX-XXXX-XXXX-XXXXXXXXXXXX" });
            deviceIdText.Spans.Add(deviceIdSpan);
            deviceIdLabel.FormattedText = deviceIdText;
            deviceInfoLayout.Children.Add(deviceIdLabel);

            deviceGrid.Children.Add(deviceInfoLayout);
            deviceFrame.Content = deviceGrid;
            contentLayout.Children.Add(deviceFrame);

            // Settings section
            var settingsHeader = new SettingsHeader {
                Title = Translate("MyDevicePage_LabelDeviceSettings")
            };
            contentLayout.Children.Add(settingsHeader);
            contentLayout.Children.Add(CreateDivider());

            // Firmware update
            var firmwareLayout = new StackLayout();
            firmwareLayout.SetBinding(VisualElement.IsEnabledProperty, new Binding("HasRegisteredDevice", BindingMode.OneWay));
            firmwareLayout.Spacing = 0;

            var firmwareItem = new SettingsItem {
                Title = Translate("Common_FirmwareUpdate")
            };
            firmwareItem.SetBinding(Commands.TapProperty, "OpenFirmwareUpdatePageCommand");
            firmwareItem.SetValue(XamEffects.TouchEffect.ColorProperty, GetResource<Color>("Color.Background.Overlay"));
            firmwareItem.SetBinding(VisualElement.IsEnabledProperty, new Binding("RegisteredDevice.HardwareInfo.IsUpToDate", converter: negateBooleanConverter) { FallbackValue = "False" });
            firmwareItem.SetValue(SettingsItem.TextProperty, "");
            firmwareItem.SetValue(SettingsItem.TitleTypeProperty, SettingsItemType.Disabled);
            firmwareItem.Triggers.Add(new DataTrigger(typeof(SettingsItem)) {
                Binding = new Binding("RegisteredDevice.HardwareInfo.IsUpToDate"),
                Value = "False",
                Setters = {
                    new Setter { Property = SettingsItem.TitleTypeProperty, Value = SettingsItemType.Normal },
                    new Setter { Property = SettingsItem.TextTypeProperty, Value = SettingsItemType.Error },
                    new Setter { Property = SettingsItem.TextProperty, Value = Translate("MyDevicePage_LabelNewUpdate") }
                }
            });
            firmwareItem.Triggers.Add(new DataTrigger(typeof(SettingsItem)) {
                Binding = new Binding("RegisteredDevice.HardwareInfo.IsUpToDate"),
                Value = "True",
                Setters = {
                    new Setter { Property = SettingsItem.TitleTypeProperty, Value = SettingsItemType.Disabled },
                    new Setter { Property = SettingsItem.TextTypeProperty, Value = SettingsItemType.Disabled },
                    new Setter { Property = SettingsItem.TextProperty, Value = Translate("MyDevicePage_LabelUpToDate") }
                }
            });
            firmwareLayout.Children.Add(firmwareItem);
            contentLayout.Children.Add(firmwareLayout);
            contentLayout.Children.Add(CreateDivider());

            // Calibration
            var calibrationLayout = new StackLayout();
            calibrationLayout.SetBinding(VisualElement.IsEnabledProperty, new Binding("IsCalibrationEnabled", BindingMode.OneWay));
            calibrationLayout.Spacing = 0;

            var calibrationItem = new SettingsItem {
                Title = Translate("SettingsTabPage_LabelCalibration")
            };
            calibrationItem.SetBinding(Commands.TapProperty, "OpenCalibrationPageCommand");
            calibrationItem.SetValue(XamEffects.TouchEffect.ColorProperty, GetResource<Color>("Color.Background.Overlay"));
            calibrationItem.SetBinding(VisualElement.IsEnabledProperty, "IsCalibrationEnabled");
            calibrationItem.SetValue(SettingsItem.TextProperty, "");
            calibrationItem.SetValue(SettingsItem.TitleTypeProperty, SettingsItemType.Normal);
            calibrationItem.Triggers.Add(new DataTrigger(typeof(SettingsItem)) {
                Binding = new Binding("IsCalibrationEnabled"),
                Value = "True",
                Setters = {
                    new Setter { Property = SettingsItem.TitleTypeProperty, Value = SettingsItemType.Normal },
                    new Setter { Property = SettingsItem.TextTypeProperty, Value = SettingsItemType.Error }
                }
            });
            calibrationItem.Triggers.Add(new DataTrigger(typeof(SettingsItem)) {
                Binding = new Binding("IsCalibrationEnabled"),
                Value = "False",
                Setters = {
                    new Setter { Property = SettingsItem.TitleTypeProperty, Value = SettingsItemType.Disabled },
                    new Setter { Property = SettingsItem.TextTypeProperty, Value = SettingsItemType.Disabled }
                }
            });
            calibrationItem.Triggers.Add(new DataTrigger(typeof(SettingsItem)) {
                Binding = new Binding("IsCalibrated"),
                Value = "True",
                Setters = {
                    new Setter { Property = SettingsItem.TextProperty, Value = Translate("MyDevicePage_LabelCalibrated") }
                }
            });
            calibrationItem.Triggers.Add(new DataTrigger(typeof(SettingsItem)) {
                Binding = new Binding("IsCalibrated"),
                Value = "False",
                Setters = {
                    new Setter { Property = SettingsItem.TextProperty, Value = Translate("Common_Calibrate") }
                }
            });
            calibrationLayout.Children.Add(calibrationItem);
            contentLayout.Children.Add(calibrationLayout);
            contentLayout.Children.Add(CreateDivider());

            // Voice test (Android only)
            var ttsLayout = new StackLayout();
            ttsLayout.SetBinding(VisualElement.IsEnabledProperty, new Binding("HasRegisteredDevice", BindingMode.OneWay));
            ttsLayout.IsVisible = Device.RuntimePlatform == Device.Android;
            ttsLayout.Spacing = 0;

            var ttsItem = new SettingsItem {
                Title = Translate("TtsTestPage_Title")
            };
            ttsItem.SetBinding(Commands.TapProperty, "OpenTtsTestPageCommand");
            ttsItem.SetValue(XamEffects.TouchEffect.ColorProperty, GetResource<Color>("Color.Background.Overlay"));
            ttsItem.SetBinding(VisualElement.IsEnabledProperty, "HasRegisteredDevice");
            ttsItem.SetValue(SettingsItem.TextProperty, "");
            ttsItem.SetValue(SettingsItem.TitleTypeProperty, SettingsItemType.Normal);
            ttsItem.Triggers.Add(new DataTrigger(typeof(SettingsItem)) {
                Binding = new Binding("HasRegisteredDevice"),
                Value = "True",
                Setters = {
                    new Setter { Property = SettingsItem.TitleTypeProperty, Value = SettingsItemType.Normal }
                }
            });
            ttsItem.Triggers.Add(new DataTrigger(typeof(SettingsItem)) {
                Binding = new Binding("HasRegisteredDevice"),
                Value = "False",
                Setters = {
                    new Setter { Property = SettingsItem.TitleTypeProperty, Value = SettingsItemType.Disabled }
                }
            });
            ttsLayout.Children.Add(ttsItem);
            ttsLayout.Children.Add(CreateDivider());
            contentLayout.Children.Add(ttsLayout);

            // LED settings
            var ledLayout = new StackLayout();
            ledLayout.SetBinding(VisualElement.IsEnabledProperty, "HasRegisteredDevice");
            ledLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsShowingLedSetting") { FallbackValue = "false" });
            ledLayout.Spacing = 0;

            var ledItem = new SettingsItem {
                Title = Translate("SettingsTabPage_LabelLedSettings")
            };
            ledItem.SetBinding(Commands.TapProperty, "OpenLedSettingPageCommand");
            ledItem.SetValue(XamEffects.TouchEffect.ColorProperty, GetResource<Color>("Color.Background.Overlay"));
            ledItem.SetBinding(VisualElement.IsEnabledProperty, "IsShowingLedSetting");
            ledItem.SetValue(SettingsItem.TitleTypeProperty, SettingsItemType.Normal);
            ledLayout.Children.Add(ledItem);
            ledLayout.Children.Add(CreateDivider());
            contentLayout.Children.Add(ledLayout);

            scrollView.Content = contentLayout;
            rootLayout.Children.Add(scrollView);
            Content = rootLayout;
        }

        private static BoxView CreateDivider() {
            return new BoxView {
                BackgroundColor = GetResource<Color>("Color.Divider"),
                HeightRequest = 1
            };
        }

        private static string Translate(string key) {
            // Resolves the key through TranslateExtension with a null service provider, then casts
            // the result to string.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static T GetResource<T>(string key) {
            // The cast throws if the stored resource is not a T.
            return (T)Application.Current.Resources[key];
        }
    }
}

/*
 * Builds the LED settings page in code. A header has back and save taps bound to view-model
 * commands. Rows for mode, effect, brightness and period show values bound to pickers and sliders,
 * which bind to view-model properties. The effect, brightness and period rows start hidden.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using FFImageLoading.Forms;

using Valvadex.Core.Converters;
using Valvadex.Core.Support.i18n;

namespace Valvadex.Core.Views
{
    public partial class LedSettingPage : UserControl.BaseContentPage
    {
        /// <summary>
        /// These point to the pickers created in InitializeComponent, which start invisible;
        /// tapping their rows raises the tap handlers.
        /// </summary>
        private Picker HiddenModePicker, HiddenEffectPicker;
        private UserControl.ExtendedSlider BrightnessSlider, PeriodSlider;

        #region initialization methods
        /// <summary>初期化(Initialization)
        /// <para>ページを生成します。</para>
        /// </summary>
        private void InitializeComponent()
        {
            var separatorColor = Color.FromHex("#AABCBBC1");

            var modePicker = new Picker();
            var effectPicker = new Picker();
            var brightnessSlider = new UserControl.ExtendedSlider();
            var periodSlider = new UserControl.ExtendedSlider();
            HiddenModePicker = modePicker;
            HiddenEffectPicker = effectPicker;
            BrightnessSlider = brightnessSlider;
            PeriodSlider = periodSlider;

            Resources = new ResourceDictionary
            {
                { "NegateBooleanConverter", new NegateBooleanConverter() },
                { "DecimalPointConverter", new DecimalPointConverter() },
            };

            var nameLabelStyle = new Style(typeof(Label)) { ApplyToDerivedTypes = true };
            nameLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
            nameLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 14d });

            var valueLabelStyle = new Style(typeof(Label)) { ApplyToDerivedTypes = true };
            valueLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.FromHex("#80ffffff") });
            valueLabelStyle.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 16d });

            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            NavigationPage.SetHasNavigationBar(this, false);
            this.SetBinding(IsBusyProperty, "IsBusy");
            SetDynamicResource(BackgroundColorProperty, "SettingPageNavigationBarColor");

            var overlay = new ContentView
            {
                ControlTemplate = FindApplicationResource("OverlayTemplate") as ControlTemplate,
            };

            var root = new StackLayout { Spacing = 0 };

            // header
            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0,
            };
            header.SetDynamicResource(StyleProperty, "SettingPageNavigationBarStyle");
            header.SetDynamicResource(BackgroundColorProperty, "SettingPageNavigationBarColor");
            header.HeightRequest = Device.RuntimePlatform == Device.iOS ? 50d
                : Device.RuntimePlatform == Device.Android ? 45d
                : 0d;
            header.Padding = Device.RuntimePlatform == Device.Android ? new Thickness(0, 30, 0, 0) : new Thickness(0);

            var backArea = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                WidthRequest = 90,
                HorizontalOptions = LayoutOptions.Start,
            };
            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "NavigateToBackCommand");
            backArea.GestureRecognizers.Add(backTap);

            var backContent = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                Margin = new Thickness(10, 0, 0, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            backContent.Children.Add(new CachedImage
            {
                Source = "image_arrow_left_white.png",
                Aspect = Aspect.Fill,
                HeightRequest = 22,
                WidthRequest = 12,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
            });
            backContent.Children.Add(new Label
            {
                Text = TranslateText("LabelSettingPageBack"),
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                FontSize = 17,
                VerticalOptions = Device.RuntimePlatform == Device.Android ? LayoutOptions.Center
                    : Device.RuntimePlatform == Device.iOS ? LayoutOptions.End
                    : LayoutOptions.Start,
            });
            backArea.Children.Add(backContent);
            header.Children.Add(backArea);

            var titleLabel = new Label { Text = TranslateText("LabelLedSettingPageTitle") };
            titleLabel.SetDynamicResource(StyleProperty, "BoldFontStyle");
            titleLabel.HorizontalOptions = LayoutOptions.CenterAndExpand;
            titleLabel.HorizontalTextAlignment = TextAlignment.Center;
            titleLabel.VerticalTextAlignment = TextAlignment.Center;
            titleLabel.TextColor = Color.White;
            titleLabel.FontSize = 17;
            titleLabel.VerticalOptions = LayoutOptions.Center;
            header.Children.Add(titleLabel);

            var saveArea = new StackLayout
            {
                WidthRequest = 90,
                HorizontalOptions = LayoutOptions.End,
            };
            var saveTap = new TapGestureRecognizer();
            saveTap.SetBinding(TapGestureRecognizer.CommandProperty, "WriteCommand");
            saveArea.GestureRecognizers.Add(saveTap);

            var saveLabel = new Label
            {
                Text = TranslateText("LabelSettingPageSave"),
                HorizontalOptions = LayoutOptions.EndAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 0, 10, 0),
                VerticalTextAlignment = TextAlignment.Center,
                TextColor = Color.White,
                FontSize = 17,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            };
            var notWritableTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("IsWritable"), Value = "False" };
            notWritableTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Gray });
            saveLabel.Triggers.Add(notWritableTrigger);
            var writableTrigger = new DataTrigger(typeof(Label)) { Binding = new Binding("IsWritable"), Value = "True" };
            writableTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
            saveLabel.Triggers.Add(writableTrigger);
            saveArea.Children.Add(saveLabel);
            header.Children.Add(saveArea);
            root.Children.Add(header);

            // body
            var body = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Start,
                Spacing = 0,
            };
            body.Resources = new ResourceDictionary
            {
                { "NameLabelStyle", nameLabelStyle },
                { "ValueLabelStyle", valueLabelStyle },
            };

            // mode
            var modeRow = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 44,
                Padding = new Thickness(16, 0, 0, 0),
            };
            var modeTap = new TapGestureRecognizer();
            modeTap.Tapped += TriggerModePicker;
            modeRow.GestureRecognizers.Add(modeTap);
            modeRow.Children.Add(new Label
            {
                Text = TranslateText("LabelLedSettingPageMode"),
                Style = nameLabelStyle,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            });
            var modeValueLabel = new Label();
            modeValueLabel.SetBinding(Label.TextProperty, new Binding("SelectedItem", source: modePicker));
            modeValueLabel.HorizontalOptions = LayoutOptions.End;
            modeValueLabel.HorizontalTextAlignment = TextAlignment.End;
            modeValueLabel.VerticalOptions = LayoutOptions.Center;
            modeValueLabel.Style = valueLabelStyle;
            modeRow.Children.Add(modeValueLabel);
            modeRow.Children.Add(new Image
            {
                Source = "image_arrow_right_grey.png",
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(6, 0, 15, 0),
            });
            modePicker.HorizontalOptions = LayoutOptions.FillAndExpand;
            modePicker.Title = TranslateText("LabelLedSettingPageMode");
            modePicker.SetBinding(Picker.SelectedIndexProperty, "ModeIndex");
            modePicker.TextColor = Color.White;
            modePicker.IsVisible = false;
            modePicker.Items.Add(TranslateText("LabelLedSettingPageModeTypeAlwaysOff"));
            modePicker.Items.Add(TranslateText("LabelLedSettingPageModeTypeAlwaysOn"));
            modePicker.Items.Add(TranslateText("LabelLedSettingPageModeTypeOnRunning"));
            modeRow.Children.Add(modePicker);
            body.Children.Add(modeRow);

            body.Children.Add(new BoxView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = separatorColor,
                HeightRequest = 1,
                Margin = new Thickness(16, 0, 0, 0),
            });

            // effect
            var effectRow = new StackLayout
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 44,
                Padding = new Thickness(16, 0, 0, 0),
            };
            var effectTap = new TapGestureRecognizer();
            effectTap.Tapped += TriggerEffectPicker;
            effectRow.GestureRecognizers.Add(effectTap);
            effectRow.Children.Add(new Label
            {
                Text = TranslateText("LabelLedSettingPageEffect"),
                Style = nameLabelStyle,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            });
            var effectValueLabel = new Label();
            effectValueLabel.SetBinding(Label.TextProperty, new Binding("SelectedItem", source: effectPicker));
            effectValueLabel.HorizontalOptions = LayoutOptions.End;
            effectValueLabel.HorizontalTextAlignment = TextAlignment.End;
            effectValueLabel.VerticalOptions = LayoutOptions.Center;
            effectValueLabel.Style = valueLabelStyle;
            effectRow.Children.Add(effectValueLabel);
            effectRow.Children.Add(new Image
            {
                Source = "image_arrow_right_grey.png",
                HorizontalOptions = LayoutOptions.End,
                Margin = new Thickness(6, 0, 15, 0),
            });
            effectPicker.HorizontalOptions = LayoutOptions.FillAndExpand;
            effectPicker.TextColor = Color.White;
            effectPicker.SetBinding(Picker.SelectedIndexProperty, "EffectIndex");
            effectPicker.Title = TranslateText("LabelLedSettingPageEffect");
            effectPicker.IsVisible = false;
            effectPicker.Items.Add(TranslateText("LabelLedSettingPageEffectTypeNone"));
            effectPicker.Items.Add(TranslateText("LabelLedSettingPageEffectTypeOnOff"));
            effectPicker.Items.Add(TranslateText("LabelLedSettingPageEffectTypePulse"));
            effectPicker.Items.Add(TranslateText("LabelLedSettingPageEffectTypeBreathing"));
            effectRow.Children.Add(effectPicker);
            body.Children.Add(effectRow);

            body.Children.Add(new BoxView
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = separatorColor,
                HeightRequest = 1,
                Margin = new Thickness(16, 0, 0, 0),
            });

            // brightness
            var brightnessRow = new StackLayout
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 34,
                Padding = new Thickness(16, 0, 19, 0),
            };
            brightnessRow.Children.Add(new Label
            {
                Text = TranslateText("LabelLedSettingPageBrightness"),
                Style = nameLabelStyle,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            });
            var brightnessValueLabel = new Label();
            brightnessValueLabel.SetBinding(Label.TextProperty, new Binding("Value", source: brightnessSlider));
            brightnessValueLabel.HorizontalOptions = LayoutOptions.End;
            brightnessValueLabel.HorizontalTextAlignment = TextAlignment.End;
            brightnessValueLabel.VerticalOptions = LayoutOptions.Center;
            brightnessValueLabel.Style = valueLabelStyle;
            brightnessRow.Children.Add(brightnessValueLabel);
            brightnessRow.Children.Add(new Label
            {
                Text = TranslateText("LabelLedSettingPageBrightnessUnit"),
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.Center,
                Style = valueLabelStyle,
            });
            body.Children.Add(brightnessRow);

            brightnessSlider.IsVisible = false;
            brightnessSlider.SetBinding(Slider.ValueProperty, "Brightness");
            brightnessSlider.ValueChanged += OnBrightnessValueChanged;
            brightnessSlider.HorizontalOptions = LayoutOptions.FillAndExpand;
            brightnessSlider.VerticalOptions = LayoutOptions.Center;
            brightnessSlider.Minimum = 0;
            brightnessSlider.Maximum = 100;
            body.Children.Add(brightnessSlider);

            body.Children.Add(new BoxView
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = separatorColor,
                HeightRequest = 1,
                Margin = new Thickness(16, 0, 0, 0),
            });

            // period
            var periodRow = new StackLayout
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Center,
                Orientation = StackOrientation.Horizontal,
                HeightRequest = 34,
                Padding = new Thickness(16, 0, 19, 0),
            };
            periodRow.Children.Add(new Label
            {
                Text = TranslateText("LabelLedSettingPagePeriod"),
                Style = nameLabelStyle,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
            });
            var periodValueLabel = new Label();
            periodValueLabel.SetBinding(Label.TextProperty, new Binding("Value", source: periodSlider));
            periodValueLabel.HorizontalOptions = LayoutOptions.End;
            periodValueLabel.HorizontalTextAlignment = TextAlignment.End;
            periodValueLabel.VerticalOptions = LayoutOptions.Center;
            periodValueLabel.Style = valueLabelStyle;
            periodRow.Children.Add(periodValueLabel);
            periodRow.Children.Add(new Label
            {
                Text = TranslateText("LabelLedSettingPagePeriodUnit"),
                HorizontalOptions = LayoutOptions.End,
                HorizontalTextAlignment = TextAlignment.End,
                VerticalOptions = LayoutOptions.Center,
                Style = valueLabelStyle,
            });
            body.Children.Add(periodRow);

            periodSlider.IsVisible = false;
            periodSlider.SetBinding(Slider.ValueProperty, "Period");
            periodSlider.ValueChanged += OnPeriodValueChanged;
            periodSlider.HorizontalOptions = LayoutOptions.FillAndExpand;
            periodSlider.VerticalOptions = LayoutOptions.Center;
            periodSlider.Minimum = 0.5;
            periodSlider.Maximum = 3;
            body.Children.Add(periodSlider);

            body.Children.Add(new BoxView
            {
                IsVisible = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = separatorColor,
                HeightRequest = 1,
                Margin = new Thickness(16, 0, 0, 0),
            });

            root.Children.Add(body);
            overlay.Content = root;
            Content = overlay;
        }

        private static string TranslateText(string key)
        {
            // Passes a null service provider, so the text depends only on the key.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private static object FindApplicationResource(string key)
        {
            object value = null;
            // Returns null when there is no current application, no resource dictionary, or no
            // entry for the key.
            Application.Current?.Resources?.TryGetValue(key, out value);
            return value;
        }
        #endregion
    }
}

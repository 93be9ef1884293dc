using Valvadex.Core.UserControl;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Valvadex.Core {

    public partial class App : global::Prism.DryIoc.PrismApplication {
        private void InitializeComponent() {
            if ((global::Xamarin.Forms.Internals.ResourceLoader.ResourceProvider != null) && (global::Xamarin.Forms.Internals.ResourceLoader.ResourceProvider(typeof(App).Assembly.GetName(), "Valvadex.Core.obj.Release.netstandard2._0.App.xaml") != null)) {
                global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(App));
                return;
            }
            if ((global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null) && (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(this.GetType()) != null)) {
                global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(App));
                return;
            }

            var resources = new ResourceDictionary();
            this.Resources = resources;

            resources.Add("Page.DefaultBackgroundColor", Color.White);
            resources.Add("Page.PurpleBackgroundColor", new Color(0.4000000059604645, 0.125490203499794, 1, 1));
            resources.Add("Page.AfterRunningPageColor", new Color(0.125490203499794, 0.04313725605607033, 0.30588236451148987, 1));
            resources.Add("Page.SettingPageColor", new Color(0.4000000059604645, 0.125490203499794, 1, 1));
            resources.Add("Page.HistoryPageColor", Color.White);
            resources.Add("ExtendedEntry.HeightRequest", 35d);
            resources.Add("ExtendedEntry.BorderRadius", 17);
            resources.Add("ExtendedEntry.BackgroundColor", new Color(0.25882354378700256, 0, 0.4470588266849518, 0.6313725709915161));
            resources.Add("ExtendedEntry.TextColor", new Color(1, 1, 1, 1));
            resources.Add("ExtendedEntry.FontFamily", "Roboto");
            resources.Add("ExtendedEntry.PlaceHolder.Color", new Color(1, 1, 1, 0.7019608020782471));
            resources.Add("ExtendedEntry.IsGradient", false);
            resources.Add("ExtendedEntry.GradientStartColor", Color.Transparent);
            resources.Add("ExtendedEntry.GradientEndColor", Color.Transparent);
            resources.Add("ExtendedEntry.FontSize", 17d);
            resources.Add("ExtendedButton.HeightRequest", 35d);
            resources.Add("ExtendedButton.CornerRadius", 17);
            resources.Add("ExtendedButton.TextColor", new Color(1, 1, 1, 1));
            resources.Add("ExtendedButton.FontFamily", "Roboto");
            resources.Add("ExtendedButton.FontSize", 18d);
            resources.Add("ExtendedButton.IsGradient", false);
            resources.Add("ExtendedButton.GradientStartColor", Color.Transparent);
            resources.Add("ExtendedButton.GradientEndColor", Color.Transparent);
            resources.Add("HistoryPageColor", Color.White);
            resources.Add("HistoryPageTitleColor", new Color(0.3490196168422699, 0, 0.9176470637321472, 1));
            resources.Add("HistoryPageLabelColor", Color.White);
            resources.Add("HistoryPageCardColor", new Color(0.3490196168422699, 0, 0.9176470637321472, 1));
            resources.Add("ActivityPageColor", new Color(0.8039215803146362, 0.027450980618596077, 0.2980392277240753, 1));
            resources.Add("RunningFormPageColor", new Color(0.239215686917305, 0.0941176488995552, 0.7098039388656616, 1));
            resources.Add("InjuryRiskPageColor", new Color(0.05098039284348488, 0.6078431606292725, 0.4588235318660736, 1));
            resources.Add("SplitPageColor", new Color(0.5882353186607361, 0.05098039284348488, 0.6078431606292725, 1));
            resources.Add("DetailHistoryPageValueColor", Color.Black);
            resources.Add("ActivityPageTitleColor", new Color(0.8039215803146362, 0.027450980618596077, 0.2980392277240753, 1));
            resources.Add("RunningFormPageTitleColor", new Color(0.239215686917305, 0.0941176488995552, 0.7098039388656616, 1));
            resources.Add("InjuryRiskPageTitleColor", new Color(0.05098039284348488, 0.6078431606292725, 0.4588235318660736, 1));
            resources.Add("SplitPageTitleColor", new Color(0.5882353186607361, 0.05098039284348488, 0.6078431606292725, 1));
            resources.Add("SettingPageListHeaderColor", new Color(0.3333333432674408, 0.16470588743686676, 0.7372549176216125, 1));
            resources.Add("SettingPageListHeaderTextColor", Color.Default);
            resources.Add("SettingPageListColor", new Color(0.4000000059604645, 0.125490203499794, 1, 1));
            resources.Add("SettingPageListSeperatorColor", new Color(0.7372549176216125, 0.7333333492279053, 0.7568627595901489, 0.6666666865348816));
            resources.Add("SettingPageNavigationBarColor", new Color(0, 0, 0, 0.6980392336845398));
            resources.Add("DetailHistoryPageNavigationBarColor", new Color(0.9019607901573181, 0.9019607901573181, 0.9019607901573181, 0.6509804129600525));
            resources.Add("DuringRunningPageBackgroundColorStart", new Color(0.07058823853731155, 0, 0.545098066329956, 1));
            resources.Add("DuringRunningPageBackgroundColorEnd", new Color(0.6039215922355652, 0.12156862765550613, 0.7411764860153198, 1));
            resources.Add("DuringRunningPageActionConnecting", new Color(0.5803921818733215, 0.5803921818733215, 0.5803921818733215, 1));
            resources.Add("DuringRunningPageActionRetry", new Color(1, 0.18039216101169586, 0.18039216101169586, 1));
            resources.Add("DuringRunningPageActionStart", new Color(0.48627451062202454, 0.2235294133424759, 1, 1));
            resources.Add("DuringRunningPageActionReconnect", new Color(1, 0.18039216101169586, 0.18039216101169586, 1));
            resources.Add("DuringRunningPageActionRestart", new Color(0.48627451062202454, 0.2235294133424759, 1, 1));
            resources.Add("DetailHistoryPageNavigationBarImage", (FileImageSource)"Image_arrow_left_black.png");
            resources.Add("GlobalFontFamily", "Roboto");
            resources.Add("GlobalBoldFontFamily", "Roboto");
            resources.Add("RunningPageIsVisible", true);
            resources.Add("RunningPageVerticalOptions", LayoutOptions.Center);
            resources.Add("RunningPageLogoTopMargin", 68);
            resources.Add("RunningPageLogoHeight", 61);
            resources.Add("RunningPageToggleButtonSize", 42);
            resources.Add("LogoHorizontalOptions", LayoutOptions.FillAndExpand);
            resources.Add("LogoWidthHeightRatio", 0.1402877697841727);
            resources.Add("LogoMargin", new Thickness(0, 0, 0, 40));
            resources.Add("ActivityPagePrimaryColor", new Color(0.8039215803146362, 0.027450980618596077, 0.2980392277240753, 1));
            resources.Add("RunningFormPagePrimaryColor", new Color(0.32549020648002625, 0.1882352977991104, 0.772549033164978, 1));
            resources.Add("InjuryRiskPagePrimaryColor", new Color(0.05098039284348488, 0.6078431606292725, 0.4588235318660736, 1));
            resources.Add("SplitPagePrimaryColor", new Color(0.5882353186607361, 0.05098039284348488, 0.6078431606292725, 1));
            resources.Add("ActivityPageLightColor", new Color(0.8117647171020508, 0.027450980618596077, 0.2980392277240753, 0.05882352963089943));
            resources.Add("RunningFormPageLightColor", new Color(0.32549020648002625, 0.1882352977991104, 0.772549033164978, 0.05882352963089943));
            resources.Add("InjuryRiskPageLightColor", new Color(0.05098039284348488, 0.6078431606292725, 0.4588235318660736, 0.05882352963089943));
            resources.Add("SplitPageLightColor", new Color(1, 1, 1, 0.14901961386203766));
            resources.Add("ActivityPageTipColor", new Color(0.8039215803146362, 0.027450980618596077, 0.2980392277240753, 1));
            resources.Add("RunningFormPageTipColor", new Color(0.32549020648002625, 0.1882352977991104, 0.772549033164978, 1));
            resources.Add("InjuryRiskPageTipColor", new Color(0.05098039284348488, 0.6078431606292725, 0.4588235318660736, 1));
            resources.Add("SplitPageTipColor", new Color(0.5882353186607361, 0.05098039284348488, 0.6078431606292725, 1));
            resources.Add("AxisColor", new Color(0.7450980544090271, 0.7450980544090271, 0.7450980544090271, 1));
            resources.Add("AxisLabelColor", Color.White);
            resources.Add("Label.WhiteLabelColor", Color.White);
            resources.Add("Label.BlackLabelColor", Color.Black);
            resources.Add("Gap.None", 0d);
            resources.Add("Gap.Small", 8d);
            resources.Add("Gap.Normal", 16d);
            resources.Add("Gap.Large", 24d);
            resources.Add("Gap.XLarge", 32d);
            resources.Add("Thickness.All.None", new Thickness(0));
            resources.Add("Thickness.All.Small", new Thickness(8));
            resources.Add("Thickness.All.Normal", new Thickness(16));
            resources.Add("Thickness.All.Large", new Thickness(24));
            resources.Add("Thickness.All.XLarge", new Thickness(32));
            resources.Add("Thickness.Horizontal.Small", new Thickness(8, 0));
            resources.Add("Thickness.Horizontal.Normal", new Thickness(16, 0));
            resources.Add("Thickness.Horizontal.Large", new Thickness(24, 0));
            resources.Add("Thickness.Horizontal.XLarge", new Thickness(32, 0));
            resources.Add("Thickness.Vertical.Small", new Thickness(0, 8));
            resources.Add("Thickness.Vertical.Normal", new Thickness(0, 16));
            resources.Add("Thickness.Vertical.Large", new Thickness(0, 24));
            resources.Add("Thickness.Vertical.XLarge", new Thickness(0, 32));

            var noSpacingStyle = new Style(typeof(StackLayout));
            noSpacingStyle.Setters.Add(new Setter { Property = StackLayout.SpacingProperty, Value = 0d });
            resources.Add("StackLayout.NoSpacing", noSpacingStyle);

            resources.Add("OverlayTemplate", new ControlTemplate());

            var logoStyle = new Style(typeof(Image)) { ApplyToDerivedTypes = true };
            logoStyle.Setters.Add(DynamicSetter(View.HorizontalOptionsProperty, "LogoHorizontalOptions"));
            logoStyle.Setters.Add(DynamicSetter(View.MarginProperty, "LogoMargin"));
            resources.Add("LogoStyle", logoStyle);

            var whiteLabelStyle = new Style(typeof(Label)) { ApplyToDerivedTypes = true };
            whiteLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.White });
            resources.Add("WhiteLabelStyle", whiteLabelStyle);

            var blackLabelStyle = new Style(typeof(Label)) { ApplyToDerivedTypes = true };
            blackLabelStyle.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = Color.Black });
            resources.Add("BlackLabelStyle", blackLabelStyle);

            resources.Add("HistoryPageLabelStyle", ColoredLabelStyle("HistoryPageColor"));
            resources.Add("ActivityPageLabelStyle", ColoredLabelStyle("ActivityPageColor"));
            resources.Add("RunningFormPageLabelStyle", ColoredLabelStyle("RunningFormPageColor"));
            resources.Add("InjuryRiskPageLabelStyle", ColoredLabelStyle("InjuryRiskPageColor"));
            resources.Add("SplitPageLabelStyle", ColoredLabelStyle("SplitPageColor"));

            var valueLabelStyle = ColoredLabelStyle("DetailHistoryPageValueColor");
            valueLabelStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            resources.Add("DetailHistoryPageValueLabelStyle", valueLabelStyle);

            resources.Add("ActivityPageTitleStyle", TitleStyle("ActivityPageTitleColor"));
            resources.Add("RunningFormPageTitleStyle", TitleStyle("RunningFormPageTitleColor"));
            resources.Add("InjuryRiskPageTitleStyle", TitleStyle("InjuryRiskPageTitleColor"));
            resources.Add("SplitPageTitleStyle", TitleStyle("SplitPageTitleColor"));

            resources.Add("DefaultPageStyle", PageStyle("Page.DefaultBackgroundColor"));
            resources.Add("PurplePageStyle", PageStyle("Page.PurpleBackgroundColor"));
            resources.Add("AfterRunningPageStyle", PageStyle("Page.AfterRunningPageColor"));
            resources.Add("SettingPageStyle", PageStyle("Page.SettingPageColor"));

            var extendedEntryStyle = new Style(typeof(ExtendedEntry));
            extendedEntryStyle.Setters.Add(DynamicSetter(VisualElement.HeightRequestProperty, "ExtendedEntry.HeightRequest"));
            extendedEntryStyle.Setters.Add(DynamicSetter(ExtendedEntry.BorderRadiusProperty, "ExtendedEntry.BorderRadius"));
            extendedEntryStyle.Setters.Add(DynamicSetter(ExtendedEntry.BackgroundColorProperty, "ExtendedEntry.BackgroundColor"));
            extendedEntryStyle.Setters.Add(DynamicSetter(Entry.TextColorProperty, "ExtendedEntry.TextColor"));
            extendedEntryStyle.Setters.Add(DynamicSetter(Entry.FontFamilyProperty, "ExtendedEntry.FontFamily"));
            extendedEntryStyle.Setters.Add(DynamicSetter(Entry.FontSizeProperty, "ExtendedEntry.FontSize"));
            extendedEntryStyle.Setters.Add(DynamicSetter(Entry.PlaceholderColorProperty, "ExtendedEntry.PlaceHolder.Color"));
            extendedEntryStyle.Setters.Add(DynamicSetter(ExtendedEntry.IsGradientProperty, "ExtendedEntry.IsGradient"));
            resources.Add("ExtendedEntryStyle", extendedEntryStyle);

            var extendedButtonStyle = new Style(typeof(ExtendedButton));
            extendedButtonStyle.Setters.Add(DynamicSetter(VisualElement.HeightRequestProperty, "ExtendedButton.HeightRequest"));
            extendedButtonStyle.Setters.Add(DynamicSetter(Button.TextColorProperty, "ExtendedButton.TextColor"));
            extendedButtonStyle.Setters.Add(DynamicSetter(Button.CornerRadiusProperty, "ExtendedButton.CornerRadius"));
            extendedButtonStyle.Setters.Add(DynamicSetter(Button.FontFamilyProperty, "ExtendedButton.FontFamily"));
            extendedButtonStyle.Setters.Add(DynamicSetter(Button.FontSizeProperty, "ExtendedButton.FontSize"));
            extendedButtonStyle.Setters.Add(DynamicSetter(ExtendedButton.IsGradientProperty, "ExtendedButton.IsGradient"));
            extendedButtonStyle.Setters.Add(DynamicSetter(ExtendedButton.GradientStartColorProperty, "ExtendedButton.GradientStartColor"));
            extendedButtonStyle.Setters.Add(DynamicSetter(ExtendedButton.GradientEndColorProperty, "ExtendedButton.GradientEndColor"));
            resources.Add("ExtendedButtonStyle", extendedButtonStyle);

            var settingNavigationBarStyle = new Style(typeof(StackLayout));
            settingNavigationBarStyle.Setters.Add(DynamicSetter(VisualElement.BackgroundColorProperty, "SettingPageNavigationBarColor"));
            resources.Add("SettingPageNavigationBarStyle", settingNavigationBarStyle);

            var detailNavigationBarStyle = new Style(typeof(StackLayout));
            detailNavigationBarStyle.Setters.Add(DynamicSetter(VisualElement.BackgroundColorProperty, "DetailHistoryPageNavigationBarColor"));
            resources.Add("DetailHistoryPageNavigationBarStyle", detailNavigationBarStyle);

            var detailNavigationBarImageStyle = new Style(typeof(CachedImage));
            detailNavigationBarImageStyle.Setters.Add(DynamicSetter(CachedImage.SourceProperty, "DetailHistoryPageNavigationBarImage"));
            resources.Add("DetailHistoryPageNavigationBarImageStyle", detailNavigationBarImageStyle);

            resources.Add(FontFamilyStyle(typeof(Label), Label.FontFamilyProperty, "GlobalFontFamily"));
            resources.Add(FontFamilyStyle(typeof(Plugin.HtmlLabel.HtmlLabel), Label.FontFamilyProperty, "GlobalFontFamily"));
            resources.Add(FontFamilyStyle(typeof(ExtendedHtmlLabel), Label.FontFamilyProperty, "GlobalFontFamily"));
            resources.Add(FontFamilyStyle(typeof(ExtendedLabel), Label.FontFamilyProperty, "GlobalFontFamily"));

            var boldFontStyle = FontFamilyStyle(typeof(Label), Label.FontFamilyProperty, "GlobalBoldFontFamily");
            boldFontStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            resources.Add("BoldFontStyle", boldFontStyle);

            var tutorialBoldFontStyle = FontFamilyStyle(typeof(Plugin.HtmlLabel.HtmlLabel), Label.FontFamilyProperty, "GlobalBoldFontFamily");
            tutorialBoldFontStyle.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            tutorialBoldFontStyle.Setters.Add(DynamicSetter(Label.TextColorProperty, "DetailHistoryPageValueColor"));
            resources.Add("TutorialBoldFontStyle", tutorialBoldFontStyle);

            resources.Add(FontFamilyStyle(typeof(Entry), Entry.FontFamilyProperty, "GlobalFontFamily"));
        }

        private static Setter DynamicSetter(BindableProperty property, string key) {
            return new Setter { Property = property, Value = new DynamicResource(key) };
        }

        private static Style ColoredLabelStyle(string colorKey) {
            var style = new Style(typeof(Label)) { ApplyToDerivedTypes = true };
            style.Setters.Add(DynamicSetter(Label.TextColorProperty, colorKey));
            return style;
        }

        private static Style TitleStyle(string colorKey) {
            var style = ColoredLabelStyle(colorKey);
            style.Setters.Add(DynamicSetter(Label.FontFamilyProperty, "GlobalBoldFontFamily"));
            style.Setters.Add(new Setter { Property = Label.FontAttributesProperty, Value = FontAttributes.Bold });
            style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = 34d });
            return style;
        }

        private static Style PageStyle(string colorKey) {
            var style = new Style(typeof(ContentPage)) { ApplyToDerivedTypes = true };
            style.Setters.Add(DynamicSetter(VisualElement.BackgroundColorProperty, colorKey));
            return style;
        }

        private static Style FontFamilyStyle(System.Type targetType, BindableProperty property, string fontKey) {
            var style = new Style(targetType);
            style.Setters.Add(DynamicSetter(property, fontKey));
            return style;
        }
    }
}

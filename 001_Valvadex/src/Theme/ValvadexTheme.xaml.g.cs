#pragma warning disable 1591

using System.Reflection;

namespace Valvadex.Theme {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Theme\\ValvadexTheme.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ValvadexTheme : global::Xamarin.Forms.ResourceDictionary {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery resourceLoadingQuery1 = new global::Xamarin.Forms.Internals.ResourceLoader.ResourceLoadingQuery();
            resourceLoadingQuery1.AssemblyName = typeof(Valvadex.Theme.ValvadexTheme).GetTypeInfo().Assembly.GetName();
            resourceLoadingQuery1.ResourcePath = "obj/ReleaseProdSoul/netstandard2.0/Theme/ValvadexTheme.xaml";
            if (global::Xamarin.Forms.Internals.ResourceLoader.CanProvideContentFor(resourceLoadingQuery1)) {
                this.__InitComponentRuntime();
                return;
            }
            if (((global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider != null) 
                        && (global::Xamarin.Forms.Xaml.Internals.XamlLoader.XamlFileProvider(this.GetType()) != null))) {
                this.__InitComponentRuntime();
                return;
            }
            global::Xamarin.Forms.Color color1 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color color2 = new global::Xamarin.Forms.Color(0.9882352948188782D, 0.9882352948188782D, 0.9882352948188782D, 1D);
            global::Xamarin.Forms.Color color3 = new global::Xamarin.Forms.Color(0.1882352977991104D, 0.1882352977991104D, 0.1882352977991104D, 0.501960813999176D);
            global::Xamarin.Forms.Color color4 = new global::Xamarin.Forms.Color(0.8901960849761963D, 0D, 0.22745098173618317D, 1D);
            global::Xamarin.Forms.Color color5 = new global::Xamarin.Forms.Color(0.9333333373069763D, 0.9333333373069763D, 0.9333333373069763D, 1D);
            global::Xamarin.Forms.Color color6 = new global::Xamarin.Forms.Color(0.1411764770746231D, 0.1411764770746231D, 0.1411764770746231D, 1D);
            global::Xamarin.Forms.Color color7 = new global::Xamarin.Forms.Color(0.6431372761726379D, 0.6431372761726379D, 0.6431372761726379D, 1D);
            global::Xamarin.Forms.Color color8 = new global::Xamarin.Forms.Color(0.7960784435272217D, 0.7960784435272217D, 0.7960784435272217D, 1D);
            global::Xamarin.Forms.Color color9 = new global::Xamarin.Forms.Color(0.9254902005195618D, 0D, 0.22745098173618317D, 1D);
            global::Xamarin.Forms.Color color10 = new global::Xamarin.Forms.Color(0D, 0D, 0D, 1D);
            global::Xamarin.Forms.Color color11 = new global::Xamarin.Forms.Color(0.9215686321258545D, 0.24313725531101227D, 0.32156863808631897D, 1D);
            global::Xamarin.Forms.Color color12 = new global::Xamarin.Forms.Color(0.9254902005195618D, 0D, 0.22745098173618317D, 1D);
            global::Xamarin.Forms.Color color13 = new global::Xamarin.Forms.Color(0.7960784435272217D, 0.7960784435272217D, 0.7960784435272217D, 1D);
            global::Xamarin.Forms.Color color14 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color color15 = new global::Xamarin.Forms.Color(0.9333333373069763D, 0.9333333373069763D, 0.9333333373069763D, 1D);
            global::Xamarin.Forms.Color color16 = new global::Xamarin.Forms.Color(0.9254902005195618D, 0D, 0.22745098173618317D, 1D);
            global::Xamarin.Forms.Color color17 = new global::Xamarin.Forms.Color(0.9254902005195618D, 0.18039216101169586D, 0.13333334028720856D, 1D);
            global::Xamarin.Forms.Color color18 = new global::Xamarin.Forms.Color(0.239215686917305D, 0.686274528503418D, 0.4274509847164154D, 1D);
            global::Xamarin.Forms.Color color19 = new global::Xamarin.Forms.Color(0.9254902005195618D, 0D, 0.22745098173618317D, 1D);
            global::Xamarin.Forms.Color color20 = new global::Xamarin.Forms.Color(0.9254902005195618D, 0D, 0.22745098173618317D, 1D);
            global::Xamarin.Forms.Color color21 = new global::Xamarin.Forms.Color(0.929411768913269D, 0.4627451002597809D, 0.5176470875740051D, 1D);
            global::Xamarin.Forms.Color color22 = new global::Xamarin.Forms.Color(0.8980392217636108D, 0.8980392217636108D, 0.8980392217636108D, 1D);
            global::Xamarin.Forms.Color color23 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color color24 = new global::Xamarin.Forms.Color(0.9254902005195618D, 0D, 0.22745098173618317D, 1D);
            global::Xamarin.Forms.Color color25 = new global::Xamarin.Forms.Color(0.929411768913269D, 0.4627451002597809D, 0.5176470875740051D, 1D);
            global::Xamarin.Forms.Color color26 = new global::Xamarin.Forms.Color(0.2823529541492462D, 0.2823529541492462D, 0.2823529541492462D, 1D);
            global::Xamarin.Forms.Color color27 = new global::Xamarin.Forms.Color(0.47843137383461D, 0.47843137383461D, 0.47843137383461D, 1D);
            global::Xamarin.Forms.Color color28 = global::Xamarin.Forms.Color.Transparent;
            global::Xamarin.Forms.Color color29 = global::Xamarin.Forms.Color.Transparent;
            global::Xamarin.Forms.Color color30 = new global::Xamarin.Forms.Color(0.9254902005195618D, 0D, 0.22745098173618317D, 1D);
            global::Xamarin.Forms.Color color31 = new global::Xamarin.Forms.Color(0.9764705896377563D, 0.9764705896377563D, 0.9764705896377563D, 1D);
            global::Xamarin.Forms.Color color32 = new global::Xamarin.Forms.Color(0D, 0D, 0D, 1D);
            global::Xamarin.Forms.Color color33 = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D);
            global::Xamarin.Forms.Color color34 = new global::Xamarin.Forms.Color(0.20392157137393951D, 0.20392157137393951D, 0.20392157137393951D, 1D);
            global::Xamarin.Forms.Color color35 = new global::Xamarin.Forms.Color(0.9215686321258545D, 0.16470588743686676D, 0.16470588743686676D, 1D);
            global::Xamarin.Forms.Color color36 = new global::Xamarin.Forms.Color(0.9215686321258545D, 0.24313725531101227D, 0.32156863808631897D, 1D);
            global::Xamarin.Forms.Color color37 = new global::Xamarin.Forms.Color(1D, 0.7019608020782471D, 0.125490203499794D, 1D);
            global::Xamarin.Forms.Color color38 = new global::Xamarin.Forms.Color(1D, 0.8666666746139526D, 0.7921568751335144D, 0.21176470816135406D);
            global::Xamarin.Forms.Color color39 = new global::Xamarin.Forms.Color(0.9529411792755127D, 0.30588236451148987D, 0.30588236451148987D, 1D);
            global::Xamarin.Forms.Color color40 = new global::Xamarin.Forms.Color(0.2666666805744171D, 0.6901960968971252D, 0.9529411792755127D, 1D);
            global::Xamarin.Forms.Color color41 = new global::Xamarin.Forms.Color(0.12156862765550613D, 0.7960784435272217D, 0.615686297416687D, 1D);
            global::Xamarin.Forms.Color color42 = new global::Xamarin.Forms.Color(0.9254902005195618D, 0.7490196228027344D, 0.29411765933036804D, 1D);
            global::Xamarin.Forms.Color color43 = new global::Xamarin.Forms.Color(0.8470588326454163D, 0.8470588326454163D, 0.8470588326454163D, 1D);
            global::System.Uri uri1 = new global::System.Uri("BaseTheme.xaml", global::System.UriKind.RelativeOrAbsolute);
            this.SetAndLoadSource(uri1, "obj/ReleaseProdSoul/netstandard2.0/Theme/BaseTheme.xaml", typeof(Valvadex.Theme.ValvadexTheme).GetTypeInfo().Assembly, new global::Xamarin.Forms.Xaml.XmlLineInfo(8, 32));
            this.Source = uri1;
            this.Add("Color.Background.High", color1);
            this.Add("Color.Background.Low", color2);
            this.Add("Color.Background.Overlay", color3);
            this.Add("Color.Background.Initializing", color4);
            this.Add("Color.Faded", color5);
            this.Add("Color.Text.Default", color6);
            this.Add("Color.Text.Alternative", color7);
            this.Add("Color.Text.Disabled", color8);
            this.Add("Color.Text.Theme", color9);
            this.Add("Color.Text.Title", color10);
            this.Add("Color.Text.TabBar", color11);
            this.Add("Color.Tab.Active", color12);
            this.Add("Color.Tab.Inactive", color13);
            this.Add("Color.Tab.Background", color14);
            this.Add("Color.Divider", color15);
            this.Add("Color.Loading", color16);
            this.Add("Color.Error", color17);
            this.Add("Color.Confirm", color18);
            this.Add("Color.Hyperlink", color19);
            this.Add("Color.Button.Theme.Default", color20);
            this.Add("Color.Button.Theme.Pressed", color21);
            this.Add("Color.Button.Theme.Disabled", color22);
            this.Add("Color.Button.TextOnTheme", color23);
            this.Add("Color.Button.Text.Default", color24);
            this.Add("Color.Button.Text.Pressed", color25);
            this.Add("Color.Button.Delete.Background", color26);
            this.Add("Color.Button.Delete.Pressed", color27);
            this.Add("Color.Button.Text.DefaultBackground", color28);
            this.Add("Color.Button.Text.PressedBackground", color29);
            this.Add("Color.Geo.LightRoute", color30);
            this.Add("Color.Geo.LightBackGround", color31);
            this.Add("Color.Geo.LightFont", color32);
            this.Add("Color.Geo.DarkRoute", color33);
            this.Add("Color.Geo.DarkBackGround", color34);
            this.Add("Color.Map.Route", color35);
            this.Add("Color.Graph.Data1", color36);
            this.Add("Color.Graph.Data2", color37);
            this.Add("Color.Graph.Range", color38);
            this.Add("ActivityColor", color39);
            this.Add("RunningFormColor", color40);
            this.Add("InjuryColor", color41);
            this.Add("Split", color42);
            this.Add("Color.Indicator", color43);

            global::Xamarin.Forms.Style primaryButtonStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UserControls.ExtendedButton));
            primaryButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.VisualElement.BackgroundColorProperty, Value = this.FindStaticResource("Color.Button.Theme.Default") });
            primaryButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Button.TextColorProperty, Value = this.FindStaticResource("Color.Button.TextOnTheme") });
            primaryButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.PressedBackgroundColorProperty, Value = this.FindStaticResource("Color.Button.Theme.Pressed") });
            primaryButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.PressedTextColorProperty, Value = this.FindStaticResource("Color.Button.TextOnTheme") });
            primaryButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.DisabledBackgroundColorProperty, Value = this.FindStaticResource("Color.Button.Theme.Disabled") });
            primaryButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.DisabledTextColorProperty, Value = this.FindStaticResource("Color.Text.Disabled") });
            this.Add("PrimaryButtonStyle", primaryButtonStyle);

            global::Xamarin.Forms.Style primaryButtonWithOutlineStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UserControls.ExtendedButton));
            primaryButtonWithOutlineStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Button.TextColorProperty, Value = this.FindStaticResource("Color.Button.Theme.Default") });
            primaryButtonWithOutlineStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Button.BorderColorProperty, Value = this.FindStaticResource("Color.Button.Theme.Default") });
            primaryButtonWithOutlineStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.PressedTextColorProperty, Value = this.FindStaticResource("Color.Button.Theme.Pressed") });
            primaryButtonWithOutlineStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.PressedBorderColorProperty, Value = this.FindStaticResource("Color.Button.Theme.Pressed") });
            primaryButtonWithOutlineStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.DisabledTextColorProperty, Value = this.FindStaticResource("Color.Button.Theme.Disabled") });
            primaryButtonWithOutlineStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.DisabledBorderColorProperty, Value = this.FindStaticResource("Color.Button.Theme.Disabled") });
            primaryButtonWithOutlineStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Button.BorderWidthProperty, Value = this.FindStaticResource("ExtendedButton.BorderWidth") });
            this.Add("PrimaryButtonWithOutlineStyle", primaryButtonWithOutlineStyle);

            global::Xamarin.Forms.Style smallPrimaryButtonStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UserControls.ExtendedButton));
            smallPrimaryButtonStyle.BasedOn = ((global::Xamarin.Forms.Style)(this.FindStaticResource("PrimaryButtonStyle")));
            smallPrimaryButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Button.FontSizeProperty, Value = 12D });
            smallPrimaryButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.VisualElement.HeightRequestProperty, Value = 32D });
            smallPrimaryButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.VisualElement.WidthRequestProperty, Value = 100D });
            smallPrimaryButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.View.HorizontalOptionsProperty, Value = global::Xamarin.Forms.LayoutOptions.Center });
            this.Add("SmallPrimaryButtonStyle", smallPrimaryButtonStyle);

            global::Xamarin.Forms.Style smallPrimaryButtonWithOutlineStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UserControls.ExtendedButton));
            smallPrimaryButtonWithOutlineStyle.BasedOn = ((global::Xamarin.Forms.Style)(this.FindStaticResource("PrimaryButtonWithOutlineStyle")));
            smallPrimaryButtonWithOutlineStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Button.FontSizeProperty, Value = 12D });
            smallPrimaryButtonWithOutlineStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.VisualElement.HeightRequestProperty, Value = 32D });
            smallPrimaryButtonWithOutlineStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.VisualElement.WidthRequestProperty, Value = 100D });
            smallPrimaryButtonWithOutlineStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.View.HorizontalOptionsProperty, Value = global::Xamarin.Forms.LayoutOptions.Center });
            this.Add("SmallPrimaryButtonWithOutlineStyle", smallPrimaryButtonWithOutlineStyle);

            global::Xamarin.Forms.Style textButtonStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UserControls.ExtendedButton));
            textButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.VisualElement.BackgroundColorProperty, Value = this.FindStaticResource("Color.Button.Text.DefaultBackground") });
            textButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Button.TextColorProperty, Value = this.FindStaticResource("Color.Button.Text.Default") });
            textButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.PressedBackgroundColorProperty, Value = this.FindStaticResource("Color.Button.Text.PressedBackground") });
            textButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.PressedTextColorProperty, Value = this.FindStaticResource("Color.Button.Text.Pressed") });
            textButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.DisabledBackgroundColorProperty, Value = this.FindStaticResource("Color.Button.Theme.Disabled") });
            textButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.DisabledTextColorProperty, Value = this.FindStaticResource("Color.Text.Disabled") });
            this.Add("TextButtonStyle", textButtonStyle);

            global::Xamarin.Forms.Style deleteButtonStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UserControls.ExtendedButton));
            deleteButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.VisualElement.BackgroundColorProperty, Value = this.FindStaticResource("Color.Button.Delete.Background") });
            deleteButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Button.TextColorProperty, Value = this.FindStaticResource("Color.Button.TextOnTheme") });
            deleteButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.PressedBackgroundColorProperty, Value = this.FindStaticResource("Color.Button.Delete.Pressed") });
            deleteButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.PressedTextColorProperty, Value = this.FindStaticResource("Color.Button.TextOnTheme") });
            deleteButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.DisabledBackgroundColorProperty, Value = this.FindStaticResource("Color.Button.Theme.Disabled") });
            deleteButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ExtendedButton.DisabledTextColorProperty, Value = this.FindStaticResource("Color.Text.Disabled") });
            this.Add("DeleteButtonStyle", deleteButtonStyle);

            global::Xamarin.Forms.Style facebookButtonStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UserControls.ValvadexButton));
            facebookButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.TextColorProperty, Value = this.FindStaticResource("Color.Button.TextOnTheme") });
            facebookButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.BackgroundColorProperty, Value = new global::Xamarin.Forms.Color(0.24313725531101227D, 0.2862745225429535D, 0.658823549747467D, 1D) });
            facebookButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.PressedBackgroundColorProperty, Value = new global::Xamarin.Forms.Color(0.45098039507865906D, 0.48235294222831726D, 0.7803921699523926D, 1D) });
            facebookButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.PressedTextColorProperty, Value = this.FindStaticResource("Color.Button.TextOnTheme") });
            facebookButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.DisabledBackgroundColorProperty, Value = new global::Xamarin.Forms.Color(0.24313725531101227D, 0.2862745225429535D, 0.658823549747467D, 1D) });
            facebookButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.DisabledTextColorProperty, Value = this.FindStaticResource("Color.Button.TextOnTheme") });
            facebookButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.BorderWidthProperty, Value = 1D });
            facebookButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.ImageProperty, Value = new global::Xamarin.Forms.FileImageSourceConverter().ConvertFromInvariantString("connectedservices_facebook") });
            this.Add("ValvadexButtonFacebookStyle", facebookButtonStyle);

            global::Xamarin.Forms.Style googleButtonStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UserControls.ValvadexButton));
            googleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.TextColorProperty, Value = new global::Xamarin.Forms.Color(0.3607843220233917D, 0.3607843220233917D, 0.3607843220233917D, 1D) });
            googleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.BackgroundColorProperty, Value = global::Xamarin.Forms.Color.Transparent });
            googleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.BorderColorProperty, Value = new global::Xamarin.Forms.Color(0.3607843220233917D, 0.3607843220233917D, 0.3607843220233917D, 1D) });
            googleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.PressedTextColorProperty, Value = new global::Xamarin.Forms.Color(0.7019608020782471D, 0.7019608020782471D, 0.7019608020782471D, 1D) });
            googleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.PressedBackgroundColorProperty, Value = global::Xamarin.Forms.Color.Transparent });
            googleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.PressedBorderColorProperty, Value = new global::Xamarin.Forms.Color(0.7019608020782471D, 0.7019608020782471D, 0.7019608020782471D, 1D) });
            googleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.DisabledTextColorProperty, Value = new global::Xamarin.Forms.Color(0.3607843220233917D, 0.3607843220233917D, 0.3607843220233917D, 1D) });
            googleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.DisabledBackgroundColorProperty, Value = global::Xamarin.Forms.Color.Transparent });
            googleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.DisabledBorderColorProperty, Value = new global::Xamarin.Forms.Color(0.7019608020782471D, 0.7019608020782471D, 0.7019608020782471D, 1D) });
            googleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.BorderWidthProperty, Value = 2D });
            googleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.ImageProperty, Value = new global::Xamarin.Forms.FileImageSourceConverter().ConvertFromInvariantString("connectedservices_google") });
            this.Add("ValvadexButtonGoogleStyle", googleButtonStyle);

            global::Xamarin.Forms.Style appleButtonStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UserControls.ValvadexButton));
            appleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.TextColorProperty, Value = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D) });
            appleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.BackgroundColorProperty, Value = new global::Xamarin.Forms.Color(0.0235294122248888D, 0.0235294122248888D, 0.0235294122248888D, 1D) });
            appleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.PressedTextColorProperty, Value = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D) });
            appleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.PressedBackgroundColorProperty, Value = new global::Xamarin.Forms.Color(0.20392157137393951D, 0.20392157137393951D, 0.20392157137393951D, 1D) });
            appleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.DisabledTextColorProperty, Value = new global::Xamarin.Forms.Color(1D, 1D, 1D, 1D) });
            appleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.DisabledBackgroundColorProperty, Value = new global::Xamarin.Forms.Color(0.0235294122248888D, 0.0235294122248888D, 0.0235294122248888D, 1D) });
            appleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.BorderWidthProperty, Value = 1D });
            appleButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Valvadex.UserControls.ValvadexButton.ImageProperty, Value = new global::Xamarin.Forms.FileImageSourceConverter().ConvertFromInvariantString("connectedservices_apple") });
            this.Add("ValvadexButtonAppleStyle", appleButtonStyle);

            global::Xamarin.Forms.Style textOnBackgroundStyle = new global::Xamarin.Forms.Style(typeof(global::Xamarin.Forms.Label));
            textOnBackgroundStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Label.TextColorProperty, Value = this.FindStaticResource("Color.Text.Default") });
            textOnBackgroundStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Label.LineHeightProperty, Value = this.FindStaticResource("Text.Background.LineHeight") });
            textOnBackgroundStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Label.FontSizeProperty, Value = this.FindStaticResource("Text.Background.FontSize") });
            textOnBackgroundStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.View.MarginProperty, Value = this.FindStaticResource("Text.Background.Margin") });
            this.Add("TextOnBackgroundStyle", textOnBackgroundStyle);

            global::Xamarin.Forms.Style textOnSurfaceStyle = new global::Xamarin.Forms.Style(typeof(global::Xamarin.Forms.Label));
            textOnSurfaceStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Label.TextColorProperty, Value = this.FindStaticResource("Color.Text.Default") });
            textOnSurfaceStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Label.LineHeightProperty, Value = this.FindStaticResource("Text.Surface.LineHeight") });
            textOnSurfaceStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Label.FontSizeProperty, Value = this.FindStaticResource("Text.Background.FontSize") });
            textOnSurfaceStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.View.MarginProperty, Value = this.FindStaticResource("Text.Surface.Margin") });
            this.Add("TextOnSurfaceStyle", textOnSurfaceStyle);

            global::Xamarin.Forms.OnPlatform<global::System.String> onPlatform1 = new global::Xamarin.Forms.OnPlatform<global::System.String>();
            onPlatform1.Platforms.Add(new global::Xamarin.Forms.On { Platform = new global::System.Collections.Generic.List<global::System.String> { "iOS" }, Value = "Roboto-Bold" });
            onPlatform1.Platforms.Add(new global::Xamarin.Forms.On { Platform = new global::System.Collections.Generic.List<global::System.String> { "Android" }, Value = "Roboto-Bold.ttf#Roboto" });
            global::Xamarin.Forms.Style runningMetricFontStyle = new global::Xamarin.Forms.Style(typeof(global::Xamarin.Forms.Label));
            runningMetricFontStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Label.FontFamilyProperty, Value = onPlatform1 });
            this.Add("RunningMetricFontStyle", runningMetricFontStyle);

            global::Xamarin.Forms.Style contentPageStyle = new global::Xamarin.Forms.Style(typeof(global::Xamarin.Forms.ContentPage));
            contentPageStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.VisualElement.BackgroundColorProperty, Value = this.FindStaticResource("Color.Background.Low") });
            contentPageStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.NavigationPage.BarTextColorProperty, Value = this.FindStaticResource("Color.Text.TabBar") });
            contentPageStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.NavigationPage.BarBackgroundColorProperty, Value = this.FindStaticResource("Color.Background.Low") });
            this.Add(contentPageStyle);

            global::Xamarin.Forms.Style extendedButtonStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UserControls.ExtendedButton));
            extendedButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Button.CornerRadiusProperty, Value = this.FindStaticResource("ExtendedButton.CornerRadius") });
            extendedButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.View.MarginProperty, Value = this.FindStaticResource("ExtendedButton.Margin") });
            extendedButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.VisualElement.HeightRequestProperty, Value = this.FindStaticResource("ExtendedButton.HeightRequest") });
            extendedButtonStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Button.FontSizeProperty, Value = this.FindStaticResource("ExtendedButton.FontSize") });
            this.Add(extendedButtonStyle);

            global::Xamarin.Forms.Style extendedEntryStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UserControls.ExtendedEntry));
            extendedEntryStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.VisualElement.BackgroundColorProperty, Value = this.FindStaticResource("ExtendedEntry.BackgroundColor") });
            extendedEntryStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Entry.TextColorProperty, Value = this.FindStaticResource("Color.Text.Default") });
            extendedEntryStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Entry.PlaceholderColorProperty, Value = this.FindStaticResource("Color.Text.Disabled") });
            extendedEntryStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.Entry.FontSizeProperty, Value = this.FindStaticResource("ExtendedEntry.FontSize") });
            extendedEntryStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.View.MarginProperty, Value = this.FindStaticResource("ExtendedEntry.Margin") });
            this.Add(extendedEntryStyle);

            global::Xamarin.Forms.Style titledEntryStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UIComponents.TitledEntry));
            titledEntryStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.View.MarginProperty, Value = this.FindStaticResource("TitledEntry.Margin") });
            this.Add("TitledEntryStyle", titledEntryStyle);

            global::Xamarin.Forms.Style titledNumberPickerStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UIComponents.TitledNumberPicker));
            titledNumberPickerStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.View.MarginProperty, Value = this.FindStaticResource("TitledNumberPicker.Margin") });
            this.Add("TitledNumberPickerStyle", titledNumberPickerStyle);

            global::Xamarin.Forms.Style titledDatePickerStyle = new global::Xamarin.Forms.Style(typeof(global::Valvadex.UIComponents.TitledDatePicker));
            titledDatePickerStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.View.MarginProperty, Value = this.FindStaticResource("TitledDatePicker.Margin") });
            this.Add("TitledDatePickerStyle", titledDatePickerStyle);

            global::Xamarin.Forms.Style navigationPageStyle = new global::Xamarin.Forms.Style(typeof(global::Xamarin.Forms.NavigationPage));
            navigationPageStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.NavigationPage.BarBackgroundColorProperty, Value = this.FindStaticResource("Color.Background.High") });
            navigationPageStyle.Setters.Add(new global::Xamarin.Forms.Setter { Property = global::Xamarin.Forms.NavigationPage.BarTextColorProperty, Value = this.FindStaticResource("Color.Text.Default") });
            this.Add(navigationPageStyle);
        }
        
        private object FindStaticResource(string key) {
            object value;
            if (this.TryGetValue(key, out value)) {
                return value;
            }
            global::Xamarin.Forms.Application application = global::Xamarin.Forms.Application.Current;
            if (application != null && application.Resources != null && application.Resources.TryGetValue(key, out value)) {
                return value;
            }
            throw new global::System.Collections.Generic.KeyNotFoundException("StaticResource not found for key " + key);
        }
    }
}

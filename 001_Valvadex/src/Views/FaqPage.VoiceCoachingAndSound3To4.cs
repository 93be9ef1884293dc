/*
 * A partial FAQ page class that logs its creation, records in app settings that the FAQ was
 * viewed, and styles an expandable section whose header tap toggles it open or closed. Analytics
 * measures time on the page, started on appearing and stopped on disappearing. Two template
 * factories build HTML labels for voice coaching content, with text from a translation key and a
 * style from page or application resources.
 */
using System.ComponentModel;
using Valvadex.Helpers;
using LabelHtml.Forms.Plugin.Abstractions;
using Prism;
using Prism.Ioc;
using Prism.Logging;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class FaqPage : ContentPage
    {
        private readonly ILoggerFacade _l = PrismApplicationBase.Current.Container.Resolve<ILoggerFacade>();

        public FaqPage()
        {
            this._l.Log($"{this.GetType().Name} created.", Category.Info, Priority.High);
            AppSetting.Instance.FaqPageViewed = true;
            this.InitializeComponent();

            this.ExpandableView.BackgroundColor = Color.WhiteSmoke;
            this.ExpandableView.Corner = 10;
            this.ExpandableView.HasBoxShadow = true;
            // Each header tap flips IsExpanded, so one tap opens the section and the next closes
            // it.
            this.ExpandableView.HeaderGestureCommand = new Command(args =>
            {
                this.ExpandableView.IsExpanded = !this.ExpandableView.IsExpanded;
            });
        }

        protected override void OnAppearing()
        {
            this._l.Log($"{this.GetType().Name} appeared.", Category.Info, Priority.Medium);
            // The "Faq Page" key must match the one passed to TrackPageDurationStop in
            // OnDisappearing.
            AnalyticsService.TrackPageDurationRelease("Faq Page");
            AnalyticsService.TrackPageDurationStart("Faq Page");
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            AnalyticsService.TrackPageDurationStop("Faq Page");
            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            this._l.Log($"Hardware back button clicked.", Category.Info, Priority.Medium);
            AnalyticsService.TrackButtonEvent("Faq:Exit");
            // Returning the base result keeps the default back navigation after logging.
            return base.OnBackButtonPressed();
        }

        private DataTemplate CreateVoiceCoachingAndSoundContent3Template()
        {
            // The factory runs each time the template is used, so each use gets a new layout.
            return new DataTemplate(() => this.CreateContentLayout("FaqPage_LabelVoiceCoachingAndSoundContent3"));
        }

        private DataTemplate CreateVoiceCoachingAndSoundContent4Template()
        {
            return new DataTemplate(() => this.CreateContentLayout("FaqPage_LabelVoiceCoachingAndSoundContent4"));
        }

        private StackLayout CreateContentLayout(string textKey)
        {
            var layout = new StackLayout
            {
                Margin = new Thickness(0, 20, 0, 8)
            };

            var label = new HtmlLabel
            {
                FontSize = 14,
                Style = this.FindStaticResource("TextOnBackgroundStyle") as Style,
                Text = (string)((IMarkupExtension)new TranslateExtension { Text = textKey }).ProvideValue(null)
            };

            layout.Children.Add(label);
            return layout;
        }

        private object FindStaticResource(string key)
        {
            // Page resources win over application resources. If neither has the key, null comes
            // back, and the "as Style" cast leaves the label with no style.
            if (this.Resources != null && this.Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
            {
                return value;
            }

            return null;
        }
    }
}

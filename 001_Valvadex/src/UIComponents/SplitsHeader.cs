/*
 * Fixed column headings for the splits list: the distance-unit label and the pace label, side by
 * side.
 */
using Valvadex.Services.Preferences;
using Valvadex.TextResources;
using Xamarin.Forms;

namespace Valvadex.UIComponents
{
    /// <summary>
    /// 구간 기록 (SplitsItem) 목록의 머리글: 구간 (km / mile), 페이스 (분)
    /// </summary>
    public class SplitsHeader : ContentView
    {
        public SplitsHeader()
        {
            // The unit text is chosen once, here, from PreferencesHelper.IsMetric, so an existing
            // header does not change if that setting changes later. The widths 38 and 70 size the
            // two columns.
            Content = new StackLayout
            {
                Padding = new Thickness(16, 0),
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    new Label { Text = PreferencesHelper.IsMetric ? TextResource.SplitsView_LabelKm : TextResource.SplitsView_LabelMile, WidthRequest = 38, HorizontalTextAlignment = TextAlignment.Center },
                    new Label { Text = TextResource.SplitsView_LabelMinute, WidthRequest = 70, HorizontalTextAlignment = TextAlignment.Center }
                }
            };
        }
    }
}

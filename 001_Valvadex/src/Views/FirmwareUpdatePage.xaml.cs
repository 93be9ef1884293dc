/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML, compiled at build time.
 */
#pragma warning disable RECS0108 // Warns about static fields in generic types
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirmwareUpdatePage : ContentPage
    {
        public FirmwareUpdatePage()
        {
            // Loads the XAML-defined layout; named elements are null until this runs.
            InitializeComponent();
        }
    }
}

#pragma warning restore RECS0108 // Warns about static fields in generic types

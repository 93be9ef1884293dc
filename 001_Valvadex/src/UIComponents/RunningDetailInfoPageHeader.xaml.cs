/*
 * A reusable header view that exposes a title and a start and end time as bindable properties, so
 * a page can bind them from XAML. Its layout comes from the compiled companion XAML, which
 * InitializeComponent loads.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class RunningDetailInfoPageHeader : ContentView
    {
        /// <summary>
        /// Default binding mode is TwoWay, so a binding that names no mode also writes changes made
        /// on the view back to its source.
        /// </summary>
        public static readonly BindableProperty TitleProperty =
            BindableProperty.Create( "Title", typeof( string ), typeof( RunningDetailInfoPageHeader ), null, BindingMode.TwoWay );

        /// <summary>
        /// Wraps the bindable store, so code setters and bindings share one value and both trigger
        /// change notification.
        /// </summary>
        public string Title
        {
            get => ( string )GetValue( TitleProperty );
            set => SetValue( TitleProperty, value );
        }

        public static readonly BindableProperty StartDateTimeProperty =
            BindableProperty.Create( "StartDateTime", typeof( DateTime ), typeof( RunningDetailInfoPageHeader ), null, BindingMode.TwoWay );

        public DateTime StartDateTime
        {
            get => ( DateTime )GetValue( StartDateTimeProperty );
            set => SetValue( StartDateTimeProperty, value );
        }

        public static readonly BindableProperty EndDateTimeProperty =
            BindableProperty.Create( "EndDateTime", typeof( DateTime ), typeof( RunningDetailInfoPageHeader ), null, BindingMode.TwoWay );

        public DateTime EndDateTime
        {
            get => ( DateTime )GetValue( EndDateTimeProperty );
            set => SetValue( EndDateTimeProperty, value );
        }

        public RunningDetailInfoPageHeader()
        {
            // Builds the XAML-defined children; named elements are unset before this call.
            InitializeComponent();
        }
    }
}

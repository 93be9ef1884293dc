/*
 * A reusable content view whose compiled XAML layout carries one bindable true/false flag,
 * IsArrowVisible, that pages can set or bind.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryListItemCard : ContentView
    {
        #region Bindable properties
        /// <summary>
        /// Defaults to true; one-way binding pushes source values into this view only.
        /// </summary>
        public static readonly BindableProperty IsArrowVisibleBidableProperty =
           BindableProperty.Create(nameof(IsArrowVisible), typeof(bool), typeof(HistoryListItemCard), true, BindingMode.OneWay);

        /// <summary>
        /// Wraps the bindable property so bindings and direct assignments share one stored value.
        /// </summary>
        public bool IsArrowVisible
        {
            get => (bool)GetValue(IsArrowVisibleBidableProperty);
            set => SetValue(IsArrowVisibleBidableProperty, value);
        }
        #endregion

        public HistoryListItemCard()
        {
            InitializeComponent();
        }
    }
}

namespace Valvadex.Core.Views
{
    using Valvadex.Core.UserControl;
    using Xamarin.Forms.Xaml;

    /// <summary>
    /// Class represents the personal information sharing view.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PersonalInformationPage : BaseContentPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PersonalInformationPage"/> class.
        /// </summary>
        public PersonalInformationPage()
        {
            // Builds the controls declared in the page's XAML; named elements stay null until this
            // call runs.
            this.InitializeComponent();
        }
    }
}

/*
 * Code-behind for the terms and conditions page. It only loads its XAML layout.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class TermsAndConditionPage : ContentPage
    {
        public TermsAndConditionPage()
        {
            InitializeComponent();
        }
    }
}

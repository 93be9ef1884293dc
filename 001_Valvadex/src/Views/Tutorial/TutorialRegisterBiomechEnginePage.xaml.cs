/*
 * Code-behind for the tutorial step that registers the BiomechEngine. It only loads its XAML
 * layout.
 */
using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views.Tutorial
{
    public partial class TutorialRegisterBiomechEnginePage : ContentPage
    {
        public TutorialRegisterBiomechEnginePage()
        {
            InitializeComponent();
        }
    }
}

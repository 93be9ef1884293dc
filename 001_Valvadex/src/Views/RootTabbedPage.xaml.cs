/*
 * Makes the tab container take on the navigation bar visibility, menu and title of whichever child
 * tab is selected, and updates them on every tab change.
 */
using System;
using Xamarin.Forms;

namespace Valvadex.Views
{
    public partial class RootTabbedPage : TabbedPage
    {
        public RootTabbedPage()
        {
            InitializeComponent();

            CurrentPageChanged += OnCurrentPageChanged;
        }
        
        void OnCurrentPageChanged(object sender, EventArgs e)
        {
            Page current = CurrentPage;
            
            // With no tab selected, the container keeps its previous bar, menu and title.
            if (current is null)
            {
                return;
            }
            
            NavigationPage.SetHasNavigationBar(this, NavigationPage.GetHasNavigationBar(CurrentPage));
            Element.SetMenu(this, Element.GetMenu(CurrentPage));
            Title = CurrentPage.Title;
        }
    }
}

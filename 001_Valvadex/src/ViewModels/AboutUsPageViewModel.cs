/*
 * Supplies the About Us page's text: on each arrival the content is read from the text resources,
 * its app-name token is filled in, and the bound Content property notifies the view.
 */
using System;
using Prism.Mvvm;
using Prism.Navigation;
using Valvadex.TextResources;

namespace Valvadex.ViewModels
{
    public class AboutUsPageViewModel : BindableBase, INavigatedAware
    {
        private readonly INavigationService _navigationService;

        #region Bindable properties

        private string _content;

        #endregion Bindable properties

        #region Getter/Setter

        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        #endregion Getter/Setter

        #region Constructor

        public AboutUsPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        #endregion Constructor

        #region INavigatedAware

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // Runs on every navigation to the page, so Content is rebuilt from the resource each
            // time. The {$APP_NAME} token is replaced literally, and every occurrence of it is
            // replaced.
            Content = TextResource.AboutUsPage_LabelContentSoul
                                  .Replace("{$APP_NAME}", "SOUL FIT");
        }

        #endregion INavigatedAware
    }
}

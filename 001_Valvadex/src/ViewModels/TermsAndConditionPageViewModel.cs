/*
 * Loads the terms and conditions text from the server each time the page is navigated to, and
 * exposes it with a loading flag for binding. Failures are routed to two handlers, and IsLoading
 * is cleared after both success and caught failures.
 */
using System;
using Prism.Mvvm;
using Prism.Navigation;
using BranoLia;
using BranoLia.Support;

namespace Valvadex.ViewModels
{
    public class TermsAndConditionPageViewModel : BindableBase, INavigatedAware
    {
        private string _termsAndCondition;
        private bool _isLoading;

        public string TermsAndCondition
        {
            get => _termsAndCondition;
            set => SetProperty(ref _termsAndCondition, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public TermsAndConditionPageViewModel(
            INavigationService navigationService)
        {
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            // The HTTP client is disposed when the method returns, after the awaited request has
            // finished.
            using var http = new HttpManager();
            try
            {
                IsLoading = true;
                // On failure this assignment is skipped, so any text loaded earlier stays shown.
                TermsAndCondition = await http.GetSoulFitTermsAndConditionsPage();
            }
            catch (ApiException e)
            {
                OnApiException(e);
            }
            catch (Exception e)
            {
                OnException(e);
            }

            // Runs after both success and a caught exception, so the loading indicator does not
            // stay on.
            IsLoading = false;
        }

        public void OnApiException(ApiException e)
        {
            if (e.ErrorCode == ErrorCode.ApiVersionUpdated)
            {
            }
        }

        public void OnException(Exception e)
        {
            if (e is System.Net.Http.HttpRequestException)
            {
            }
        }
    }
}

/*
 * Loads the agreement text for sharing and transferring personal information from the server on
 * every navigation to the page, and exposes it for binding with a loading flag. Request failures
 * are passed to two handlers, and loading ends in every handled case.
 */
using System;
using Prism.Mvvm;
using Prism.Navigation;
using BranoLia;
using BranoLia.Support;

namespace Valvadex.ViewModels
{
    public class TransferPersonalInfoPageViewModel : BindableBase, INavigatedAware
    {
        private string _transferPersonalInformation;
        private bool _isLoading;

        public string TransferPersonalInformation
        {
            get => _transferPersonalInformation;
            set => SetProperty(ref _transferPersonalInformation, value);
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public TransferPersonalInfoPageViewModel(INavigationService navigationService)
        {
        }

        /// <summary>
        /// Receives errors reported by the API layer during the text request. Only the
        /// version-update code is singled out.
        /// </summary>
        public void OnApiException(ApiException e)
        {
            if (e.ErrorCode == ErrorCode.ApiVersionUpdated)
            {
            }
        }

        /// <summary>
        /// Receives any other exception from the request. Only HttpRequestException is singled out.
        /// </summary>
        public void OnException(Exception e)
        {
            if (e is System.Net.Http.HttpRequestException)
            {
            }
        }

        public void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public async void OnNavigatedTo(INavigationParameters parameters)
        {
            // A new HTTP client is created for each navigation and disposed when this method
            // completes.
            using var http = new HttpManager();
            try
            {
                IsLoading = true;
                // If the request throws, this property keeps its previous value.
                TransferPersonalInformation = await http.GetSoulFitAgreementToShareAndTransferPersonalInformationPage();
            }
            catch (ApiException e)
            {
                OnApiException(e);
            }
            catch (Exception e)
            {
                OnException(e);
            }

            // Placed after the try block, so loading also ends when an exception was caught.
            IsLoading = false;
        }
    }
}

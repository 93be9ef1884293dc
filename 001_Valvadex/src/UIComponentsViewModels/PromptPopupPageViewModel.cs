/*
 * Backs a popup that edits a run's title. OnNavigatedTo reads the record index, the current title
 * and an isUpdate flag from navigation parameters. With isUpdate true, SaveCommand writes a
 * changed title to the local Realm record and first sends it to the server if the record was
 * uploaded. With isUpdate false, it only broadcasts the new title and index through
 * MessagingCenter. Both commands end by clearing the popup stack.
 */
using System;
using Acr.UserDialogs;
using Valvadex.TextResources;
using Valvadex.Core.Models.Domains;
using BranoLia;
using BranoLia.Bean.Pair;
using Valvadex.Interface;
using Valvadex.Support.Extensions;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Navigation;
using Valvadex.UIComponents.PopupPages;
using Valvadex.Views;
using Prism.Services;
using Plugin.Multilingual;
using Realms;
using Xamarin.Forms;

namespace Valvadex.UIComponentsViewModels
{
    public class PromptPopupPageViewModel: BindableBase, INavigatedAware
    {
        private string _text;
        private string _title;
        private string _runningTitle;
        private long? _runningRecordIndex;

        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }
        
        public string Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }
        
        public string RunningTitle
        {
            get => _runningTitle;
            set => SetProperty(ref _runningTitle, value);
        }

        public DelegateCommand CancelCommand { get; set; }
        public DelegateCommand SaveCommand { get; set; }
        private bool _isOnNavigating = false;

        /// <summary>
        /// Defaults to true, so a save with no isUpdate parameter writes to the database.
        /// </summary>
        private bool isUpdate = true;

        public PromptPopupPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            CancelCommand = new DelegateCommand(CancelButtonCommand);
            SaveCommand = new DelegateCommand(SaveButtonCommand);
        }

        private async void CloseCommand()
        {
            await _navigationService.ClearPopupStackAsync();
        }
        
        private void CancelButtonCommand()
        {
            CloseCommand();
        }
        
        private async void SaveButtonCommand()
        {
            var navigationParam = new NavigationParameters();
            // An unchanged title skips all work and just closes the popup.
            if (RunningTitle != Text)
            {
                if (isUpdate)
                {
                    // The HTTP client, Realm instance, write transaction and loading indicator
                    // share one scope, so all of them are disposed in reverse order when the block
                    // exits, including on the early returns below.
                    using (var http = new HttpManager())
                    using (var realm = Realm.GetInstance())
                    using (var transaction = realm.BeginWrite())
                    using (UserDialogs.Instance.Loading())
                    {
                        try
                        {
                            var record = realm.Find<RunningRecord>(_runningRecordIndex);
                            // A missing record, like the offline case below, returns from the
                            // whole method, so no title message is sent and the popup stays open.
                            if (record == null)
                                return;

                            if (record.Uploaded.Value)
                            {
                                if (!http.IsOnNetwork())
                                {
                                    _pageDialogService.ShowNetworkOffAlert();
                                    return;
                                }

                                var updateInfo = record.ToBeanRunningRecord();
                                string inputText = Text;
                                // Titles sent to the server are capped at 64 characters; a
                                // 70-character entry keeps only its first 64.
                                if (inputText.Length > 64) {
                                    inputText = inputText.Substring(0, 64);
                                }
                                updateInfo.Title = inputText;
                                // The UpdatedTime returned by the update call replaces the local
                                // one, so the stored record carries the value the server reported.
                                var resultBean = await http.UpdateRunningRecord(updateInfo, new Guid(record.UuidBytes).ToString());
                                record.UpdatedTime = resultBean.UpdatedTime;
                                RunningTitle = updateInfo.Title;
                            }
                            else {
                                // A record that has not been uploaded changes only locally: its
                                // time is stamped from the current UTC time through ToPosixMill,
                                // and it takes the untrimmed text.
                                record.UpdatedTime = DateTime.UtcNow.ToPosixMill();
                                RunningTitle = Text;
                            }
                            record.Title = record.Uploaded.Value ? RunningTitle : Text;
                            transaction.Commit();
                        }
                        catch (ApiException e)
                        {
                            OnApiException(e);
                        }
                        catch (Exception e)
                        {
                            transaction.Rollback();
                            OnException(e);
                        }
                    }
                    // Sent after the database scope closes; listeners receive RunningTitle, which
                    // keeps its previous value if an exception was thrown before it was assigned.
                    MessagingCenter.Send(this, "RunningTitle", RunningTitle);
                }

                // With no update, the new title, trimmed to 64 characters, and the record index
                // are sent as two separate messages for the receiver to apply.
                if (!isUpdate)
                {
                    string inputText = Text;
                    if (inputText.Length > 64) {
                        inputText = inputText.Substring(0, 64);
                    }
                    MessagingCenter.Send(this, "RunningTitle", inputText);
                    MessagingCenter.Send(this, "RunningRecordIndex", _runningRecordIndex);
                }
            }
            CloseCommand();
        }
        
        public void OnNavigatedFrom(INavigationParameters parameters)
        {

        }

        public void OnNavigatedTo(INavigationParameters parameters)
        {
            // Each parameter is read only if it is present with exactly this type; a missing or
            // differently typed value leaves the field unchanged, so a boxed int index would be
            // ignored.
            if(parameters["RunningRecordIndex"] is long x)
            {
                _runningRecordIndex = x;
            }
            if(parameters["RunningTitle"] is string y)
            {
                Text = y;
                // Text and RunningTitle start out equal, which is how SaveButtonCommand later
                // detects that the user edited the title.
                RunningTitle = Text;
            }
            if (parameters["isUpdate"] is bool z)
            {
                isUpdate = z;
            }
        }

        private void OnApiException(ApiException e) {
        }

        private async void OnException(Exception e) {
            if (e is System.Net.Http.HttpRequestException) {
                await _pageDialogService.DisplayAlertAsync(TextResource.Common_DialogDeleteErrorOccuredTitle, TextResource.Common_DialogDeleteErrorOccuredContent, TextResource.Common_OK);
            }
        }
    }
}

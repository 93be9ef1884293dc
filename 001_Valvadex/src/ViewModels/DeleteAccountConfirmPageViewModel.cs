using Prism.Commands;
using Prism.Navigation;
using System;

namespace Valvadex.ViewModels
{
    public class DeleteAccountConfirmPageViewModel
    {
        #region Field
        private readonly INavigationService _navigationService;
       
        #endregion

        #region Command
        public DelegateCommand StartPageCommand { get; set; }
        #endregion


        public DeleteAccountConfirmPageViewModel(INavigationService navigationService)
        {
            _navigationService = navigationService;
            StartPageCommand = new DelegateCommand(NavigateToStartPage);
        }

        /// <summary>
        /// スタート画面へ遷移
        /// </summary>
        private async void NavigateToStartPage()
        {
            var result = await _navigationService.NavigateAsync($"/RootNavigationPage/StartPage");
            if (!result.Success)
            {
#if DEBUG
                Console.WriteLine("ChangePassword:" + result.Exception.ToString());
#endif
            }
        }
    }
}

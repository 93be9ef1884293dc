/*
 * Lets the user view and change the age stored for the local user. LoadDataAsync reads Age from
 * Realm on a background thread. Saving writes a V1UserUpdate that sets only Age through SaveUser,
 * then goes back. Both commands share the IsBusy guard.
 */
using Valvadex.Core.Database;
using Valvadex.Core.Models.Bean;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.UserControl;
using Prism.Commands;
using Prism.Navigation;
using Realms;
using System;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{

    public class AgeSettingPageViewModel : ViewModelBase<BaseNavigationParam>
    {

        // Age
        private int _age;

        public int Age
        {
            get { return _age; }
            set { this.SetProperty(ref _age, value); }
        }



        /// <summary>
        /// Navigate to before page command
        /// </summary>
        public DelegateCommand NavigateToBackCommand { get; set; }

        /// <summary>
        /// Save age command
        /// </summary>
        public DelegateCommand SaveAgeToRealmCommand { get; set; }

        

        public AgeSettingPageViewModel(INavigationService navigationService) : base(navigationService)
        {
            // Command
            NavigateToBackCommand = new DelegateCommand(NavigateToBack);
            SaveAgeToRealmCommand = new DelegateCommand(SaveAgeToRealm);
        }



        /// <summary>
        /// Navigate to before page
        /// </summary>
        private async void NavigateToBack()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            await GoBackAsync();
            IsBusy = false;
        }


        /// <summary>
        /// Save Age to realm
        /// </summary>
        private void SaveAgeToRealm()
        {
            if (IsBusy)
            {
                return;
            }
            IsBusy = true;
            using (var realm = Realm.GetInstance())
            {
                // Unlike loading, the save runs on the calling thread, so the write finishes
                // before navigation starts.
                realm.SaveUser(new V1UserUpdate()
                {
                    Age = Convert.ToInt32(Age)
                });
            }
            // This first call sees IsBusy still true and returns at once. The second call, made
            // after IsBusy is cleared, is the one that navigates back.
            NavigateToBack();
            IsBusy = false;
            NavigateToBack();
        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.Run(() =>
            {
                using (var realm = Realm.GetInstance())
                {
                    // A user with no stored age shows User.DEFAULT_AGE.
                    Age = realm.GetUser().Age ?? User.DEFAULT_AGE;
                }
            });
        }

        public override void Destroy()
        {
        }
    }
}

/*
 * Edits the user's weight locally. On navigation, the stored user weight is loaded from Realm,
 * falling back to User.DEFAULT_WEIGHT when none is stored. Saving writes the value back to Realm
 * and then goes back, with no server request.
 */
using Valvadex.Core.Database;
using Valvadex.Core.Models.Bean;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Services.Http;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Realms;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{
    public class WeightSettingPageViewModel : ViewModelBase<BaseNavigationParam>
    {
        private float _weight;

        public WeightSettingPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            NavigateToBackCommand = new DelegateCommand(NavigateToBack);
            SaveWeightToRealmCommand = new DelegateCommand(SaveWeightToRealm);
        }

        public float Weight
        {
            get => _weight;
            set => SetProperty(ref _weight, value);
        }

        public DelegateCommand NavigateToBackCommand { get; set; }
        public DelegateCommand SaveWeightToRealmCommand { get; set; }

        private async void NavigateToBack()
        {
            if (IsBusy)
            {
                return;
            }
            
            await GoBackAsync();
        }

        private void SaveWeightToRealm()
        {
            using (var realm = Realm.GetInstance())
            {
                // The update carries only Weight; UUID, Age and Height are left unset.
                RealmUserExtension.SaveUser(realm: realm
                    , userUpdate: new V1UserUpdate
                    {
                        Weight = Weight
                    }
                    );
            }
            // If IsBusy is still true from loading, this back navigation is skipped even though
            // the save has already happened.
            NavigateToBack();
        }

        protected override Task LoadDataAsync(BaseNavigationParam param)
        {
            return Task.Run(() =>
            {
                using (var realm = Realm.GetInstance())
                {
                    // The Realm instance is opened and disposed inside the Task.Run delegate, on
                    // the thread that runs it.
                    Weight = RealmUserExtension.GetUser(realm).Weight ?? User.DEFAULT_WEIGHT;
                }
            });
        }

        public override void Destroy()
        {
        }
    }
}

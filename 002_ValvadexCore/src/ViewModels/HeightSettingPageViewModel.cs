/*
 * Edits the user's height in centimetres while the Realm user record holds it in metres. Loading
 * multiplies the stored value by 100, falling back to User.DEFAULT_HEIGHT. Saving divides by 100
 * and then returns to the previous page.
 */
using System;
using Valvadex.Core.Database;
using Valvadex.Core.Models.Bean;
using Valvadex.Core.Models.Domains;
using Valvadex.Core.NavigationParams;
using Prism.Commands;
using Prism.Navigation;
using Realms;
using System.Threading.Tasks;

namespace Valvadex.Core.ViewModels
{
	public class HeightSettingPageViewModel : ViewModelBase<BaseNavigationParam>
	{
		private float _height;
		public float Height
		{
			get => _height;
			set => SetProperty(ref _height, value);
		}

		public HeightSettingPageViewModel(INavigationService navigationService) : base(navigationService)
		{
			NavigateToBackCommand = new DelegateCommand(NavigateToBack);
			SaveHeightToRealmCommand = new DelegateCommand(SaveHeightToRealm);
		}

		#region Commands
		public DelegateCommand NavigateToBackCommand { get; set; }
		public DelegateCommand SaveHeightToRealmCommand { get; set; }
		#endregion

		private async void NavigateToBack()
		{
			await GoBackAsync();
		}

		private async void SaveHeightToRealm()
		{
			if (IsBusy)
				return;

			IsBusy = true;
			using (Realm realm = Realm.GetInstance())
			{
				// Height 172 is saved as 1.72; only Height is set on the update object.
				realm.SaveUser(new V1UserUpdate()
				{
					Height = Height / 100.0f
				});
			}
			await GoBackAsync();
			// Cleared only after navigation completes, so taps during the save and navigation are
			// ignored.
			IsBusy = false;
		}

		protected override Task LoadDataAsync(BaseNavigationParam param)
		{
			return Task.Run(() =>
			{
				using (Realm realm = Realm.GetInstance())
				{
					var user = realm.GetUser();
					// A null stored height makes the product null and selects the default; 1.72
					// loads as 172.
					Height = user.Height * 100 ?? User.DEFAULT_HEIGHT;
				}
			});
		}


		public override void Destroy()
		{
		}
	}
}

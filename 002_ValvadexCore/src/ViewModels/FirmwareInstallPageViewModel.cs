/*
 * Drives a firmware install screen through four stages. On load it marks download and validation
 * with fixed progress, pausing half a second after each, then starts the DFU update on the handler
 * and lets the handler's events move progress and end the run. Message, Stage and Progress are
 * bound properties, and Message's text depends on Stage. The handler's events are subscribed in
 * the constructor and removed in Destroy. The finish handler sets _finished, which stops any later
 * stage from starting and allows back navigation, then returns to the previous page after 1.5
 * seconds.
 */
using System;
using Prism.Commands;
using Prism.Navigation;
using Valvadex.Core.NavigationParams;
using Valvadex.Core.Properties;
using Valvadex.Services.Ble;
using Valvadex.Services.Ble.Enum;
using Xamarin.Forms;
using System.Threading.Tasks;
using Prism.Services;

namespace Valvadex.Core.ViewModels
{
	public class FirmwareInstallPageViewModel : ViewModelBase<BaseNavigationParam>
	{
		private readonly INordicDfuHandler _dfuHandler;
		private readonly IPageDialogService _dialogService;
		private int _stage;
		private float _progress;
		private string _message = "";
		private Color _progressColor = Color.White;
		private bool _firmwareDownloading;
		private bool _validating;
		private bool _uploading;
		private bool _finished;

		#region Public Properties
		public string Message
		{
			// The stage counter is appended to the text, e.g. an uploading message at stage 3
			// reads "<text> (3/4)".
			get => _message + $" ({_stage}/4)";
			set => SetProperty(ref _message, value);
		}
		public int Stage 
		{
			get => _stage;
			set {
				SetProperty(ref _stage, value);
				// Message is computed from _stage, so bindings must be told to refresh it whenever
				// Stage changes.
				RaisePropertyChanged(nameof(Message));
			}
		}
		public float Progress 
		{
			get => _progress;
			set => SetProperty(ref _progress, value);
		}
		public Color ProgressColor 
		{
			get => _progressColor;
			set => SetProperty(ref _progressColor, value);
		}
		/// <summary>
		/// Stays true until OnFinishEvent or Destroy sets _finished; NavigateToBack reads it to
		/// keep the user on the page mid-install.
		/// </summary>
		public bool Installing => !_finished;
		#endregion

		#region Command
		public DelegateCommand NavigateToBackCommand { get; set; }
		#endregion

		public FirmwareInstallPageViewModel(
			INavigationService navigationService,
			INordicDfuHandler dfuHandler,
			IPageDialogService dialogService
			)
			: base(navigationService)
		{
			_dfuHandler = dfuHandler;
			_dialogService = dialogService;
			_dfuHandler.StateEvent += OnStateEvent;
			_dfuHandler.ErrorEvent += OnErrorEvent;
			_dfuHandler.ProgressEvent += OnProgressEvent;
			_dfuHandler.FinishEvent += OnFinishEvent;
			NavigateToBackCommand = new DelegateCommand(NavigateToBack);
		}

		private async void NavigateToBack()
		{
			// While installing, the back command only shows the cancel alert and then returns, so
			// the page stays open.
			if (Installing)
			{
				await _dialogService.DisplayAlertAsync(AppResources.AlertMessageFirmwareInstallationCancelTitle, AppResources.AlertMessageFirmwareInstallationCancelContent, AppResources.AlertMessageFirmwareInstallationCancelConfirm);
				return;
			}
			await GoBackAsync();
		}

		protected override Task LoadDataAsync(BaseNavigationParam param)
		{
			// The steps run on a thread-pool task, so the bound properties are set from that
			// thread.
			return Task.Run(async () => {
				try
				{
					StartDownloading();
					await Task.Delay(500);
					StartValidating();
					await Task.Delay(500);
					StartUploading();
				}
				catch (Exception)
				{
					// Any exception, for example from StartDfuUpdate, ends the run as a failure:
					// red bar, stage 4, and navigation back.
					OnFinishEvent(this, false);
				}
			});
		}

		public override void Destroy()
		{
			_dfuHandler.StateEvent -= OnStateEvent;
			_dfuHandler.ErrorEvent -= OnErrorEvent;
			_dfuHandler.ProgressEvent -= OnProgressEvent;
			_dfuHandler.FinishEvent -= OnFinishEvent;
			// Set after unsubscribing so the still-running load steps return early instead of
			// starting an update on a disposed handler.
			_finished = true;
			_dfuHandler?.Dispose();
		}

		private void StartDownloading()
		{
			// Each Start method runs at most once and never after finish; its own flag guards
			// against repeated loads.
			if (_finished || _firmwareDownloading)
				return;

			_firmwareDownloading = true;
			Message = AppResources.LabelFirmwareInstallDownloading;
			Stage = 1;
			Progress = 0.25f;
		}

		private void StartValidating()
		{
			if (_finished || _validating)
				return;

			_validating = true;
			Message = AppResources.LabelFirmwareInstallValidating;
			Stage = 2;
			Progress = 0.50f;
		}

		private void StartUploading()
		{
			if (_finished || _uploading)
				return;

			_uploading = true;
			// Upload progress then comes through OnProgressEvent; Progress is not set here, so it
			// stays at 0.50 from validation until the first event.
			_dfuHandler.StartDfuUpdate();
			Message = AppResources.LabelFirmwareInstallUploading;
			Stage = 3;
		}
		
		private async void OnFinishEvent(object sender, bool success)
		{
			// On failure the Message is left as it was, e.g. the failed label set by OnErrorEvent,
			// and only the bar turns red.
			if (success)
				Message = AppResources.LabelFirmwareInstallSuccess;
			else
				ProgressColor = Color.Red;
			Stage = 4;
			Progress = 1f;
			_finished = true;
			RaisePropertyChanged(nameof(Installing));
			// Leaves the final state visible for 1.5 s; navigation is posted to the main thread
			// because this handler may run off it.
			await Task.Delay(1500);
			Device.BeginInvokeOnMainThread(async () => {
				await GoBackAsync();
			});
		}
		
		private void OnProgressEvent(object sender, int percentage)
		{
			// Maps the handler's 0–100 onto the 0.50–0.75 band, e.g. 60 gives 0.50 + 60/400 =
			// 0.65; stage 4 later jumps it to 1.
			Progress = 0.50f + percentage / 400f;
		}

		private void OnErrorEvent(object sender, string error)
		{
			Message = AppResources.LabelFirmwareInstallFailed;
			OnFinishEvent(this, false);
		}

		private void OnStateEvent(object sender, NordicDfuState e)
		{
		}
	}
}

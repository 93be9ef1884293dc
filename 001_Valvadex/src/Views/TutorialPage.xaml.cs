/*
 * Keeps the step headers of a six-section expandable tutorial in step with the view model's State.
 * GetTitleView links each section to its header through the section's TabIndex. Expand and
 * collapse events set that header to active, done or inactive, depending on whether the section
 * lies before State. GoBackEvent resets the headers of later steps.
 */
using System.CodeDom.Compiler;
using Valvadex.UIComponents;
using Valvadex.ViewModels;
using Expandable;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Views
{
    public partial class TutorialPage : ContentPage
    {
        public TutorialPage() 
        {
        InitializeComponent ();

        // The GoBackEvent handler is only attached when the binding context is a
        // TutorialPageViewModel.
        if (BindingContext is TutorialPageViewModel viewModel)
        {
            viewModel.GoBackEvent += OnGoBackEvent;
        }

        // With the TTS section hidden on iOS, the calibrate and connect-service headers switch to
        // step-four and step-five images.
        if(DeviceInfo.Platform == DevicePlatform.iOS)
        {
            TtsExpandableView.IsVisible = false;
            CalibrateTitle.ActiveImageSource = "step_four_active";
            CalibrateTitle.InactiveImageSource = "step_four_inactive";
            ConnectServiceTitle.ActiveImageSource = "step_five_active";
            ConnectServiceTitle.InactiveImageSource = "step_five_inactive";
        }

        // All six sections share one handler, which tells them apart by the sender's TabIndex.
        PairingExpandableView.StatusChanged += OnExpandableListItemStatusChanged;
        RegisteringExpandableView.StatusChanged += OnExpandableListItemStatusChanged;
        UpdateFirmwareExpandableView.StatusChanged += OnExpandableListItemStatusChanged;
        TtsExpandableView.StatusChanged += OnExpandableListItemStatusChanged;
        CalibrateExpandableView.StatusChanged += OnExpandableListItemStatusChanged;
        ConnectServiceExpandableView.StatusChanged += OnExpandableListItemStatusChanged;
        }

        /// <summary>
        /// Resets every header above the view model's current State, up to and including step e,
        /// working downward. Example: with e = 5 and State = 2, steps 5, 4 and 3 become inactive.
        /// If e is not above State, the loop does not run.
        /// </summary>
        private void OnGoBackEvent(object sender, int e)
        {
            int index = e;
            var viewModel = BindingContext as TutorialPageViewModel;
            if(viewModel != null)
            {
                int currentIndex = viewModel.State;
                for (int i = index; i > currentIndex; i--)
                {
                    var titleView = GetTitleView(i);
                    titleView.IsDone = false;
                    titleView.IsActive = false;
                    titleView.IsInactive = true;
                }
            }
        }

        /// <summary>
        /// Maps a step number from 1 to 6 to its header view. Any other number returns null.
        /// </summary>
        public TutorialListTitle GetTitleView(int index)
        {
            switch(index)
            {
                case 1:
                    return PairingTitle;
                case 2:
                    return RegisteringTitle;
                case 3:
                    return UpdateFirmwareTitle;
                case 4:
                    return TtsTitle;
                case 5:
                    return CalibrateTitle;
                case 6:
                    return ConnectServiceTitle;
            }
            return null;
        }

        /// <summary>
        /// The sender must be an ExpandableView whose TabIndex is a step known to GetTitleView.
        /// </summary>
        private void OnExpandableListItemStatusChanged(object sender, StatusChangedEventArgs e)
        {
            var expandable = sender as ExpandableView;
            var titleView = GetTitleView(expandable.TabIndex);
            var viewModel = BindingContext as TutorialPageViewModel;
            if (viewModel != null)
            {
                // A step below State counts as finished. Example: with State = 3, expanding
                // section 2 first shows its header as active and then marks it done.
                if (viewModel.State > expandable.TabIndex)
                {
                    if (e.Status == ExpandStatus.Expanding)
                    {
                        titleView.IsInactive = false;
                        titleView.IsDone = false;
                        titleView.IsActive = true;
                    }
                    if (e.Status == ExpandStatus.Expanded)
                    {
                        titleView.IsActive = false;
                        titleView.IsInactive = false;
                        titleView.IsDone = true;
                    }
                }
                else
                {
                    // For the current or a later step, collapsing shows the header as active and a
                    // finished expansion sets it back to inactive. Any other status leaves the
                    // header unchanged.
                    if (e.Status == ExpandStatus.Collapsing)
                    {
                        titleView.IsInactive = false;
                        titleView.IsDone = false;
                        titleView.IsActive = true;
                    }
                    if (e.Status == ExpandStatus.Expanded)
                    {
                        titleView.IsActive = false;
                        titleView.IsDone = false;
                        titleView.IsInactive = true;
                    }
                }
            }
        }
    }
}

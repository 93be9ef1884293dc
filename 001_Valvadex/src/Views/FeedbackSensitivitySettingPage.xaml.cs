/*
 * Lets the user open the threshold picker for each feedback metric by tapping its row, or move to
 * a separate page for pace. Each metric has two handlers. One is fed by MR.Gestures taps and acts
 * only on iOS. The other is fed by TouchEffect touch completion and acts only on Android, so on a
 * given device only one of the pair does anything. Each handler reads the metric's alert flag from
 * BindingContext and stops when that alert is off, and the page itself keeps no state.
 */
using System;
using Valvadex.ViewModels;
using Valvadex.Views;
using FFImageLoading.Forms;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MR.Gestures;

namespace Valvadex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FeedbackSensitivitySettingPage : Xamarin.Forms.ContentPage
	{
		public FeedbackSensitivitySettingPage ()
		{
			// Builds the XAML tree and assigns the named pickers that every handler below focuses,
			// so no handler may run before this.
			InitializeComponent ();
        }


        //Head Angle
        private void OnHeadAngleTappedEventMr(object sender, EventArgs e)
        {
            // Only iOS acts here. On Android the same row is served by
            // OnHeadAngleTappedEventEffect, so the platform checks keep the two handlers from both
            // opening the picker.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // A soft cast. If BindingContext is not this view model, viewModel is null, the
                // alert check is skipped and the picker opens anyway.
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    // With the head angle alert switched off the row does nothing, so its
                    // threshold cannot be changed.
                    if (!viewModel.HeadAngleAlertEnabled)
                        return;
                }


                // Calling Focus on a picker that already holds focus is not a focus change, so
                // focus is cleared first. This lets a repeat tap open the picker again.
                if (HeadAnglePicker.IsFocused)
                    HeadAnglePicker.Unfocus();
                HeadAnglePicker.Focus();
            }
        }
        private void OnHeadAngleTappedEventEffect(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // The Android counterpart of the handler above, raised by TouchEffect when a touch
            // completes; its guard and focus steps are the same.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    if (!viewModel.HeadAngleAlertEnabled)
                        return;
                }

                if (HeadAnglePicker.IsFocused)
                    HeadAnglePicker.Unfocus();
                HeadAnglePicker.Focus();
            }
        }


        //VO
        private void OnVoTappedEventMr(object sender, EventArgs e)
        {
            // Same iOS pattern for vertical oscillation, guarded by
            // VerticalOscillationAlertEnabled and opening VoPicker.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    if (!viewModel.VerticalOscillationAlertEnabled)
                        return;
                }


                if (VoPicker.IsFocused)
                    VoPicker.Unfocus();
                VoPicker.Focus();
            }
        }
        private void OnVoTappedEventEffect(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // Android side of the vertical oscillation row. It mirrors the iOS handler, with the
            // same fall-through when BindingContext is not the view model.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    if (!viewModel.VerticalOscillationAlertEnabled)
                        return;
                }


                if (VoPicker.IsFocused)
                    VoPicker.Unfocus();
                VoPicker.Focus();
            }
        }



        //Step Width
        private void OnStepWidthTappedEventMr(object sender, EventArgs e)
        {
            // Step width follows the same pattern on iOS, gated by StepWidthAlertEnabled.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    if (!viewModel.StepWidthAlertEnabled)
                        return;
                }


                if (StepWidthPicker.IsFocused)
                    StepWidthPicker.Unfocus();
                StepWidthPicker.Focus();

            }
        }

        private void OnStepWidthTappedEventEffect(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // Android twin of the step width handler; the unfocus-then-focus order matters here
            // for the same reason as above.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    if (!viewModel.StepWidthAlertEnabled)
                        return;
                }


                if (StepWidthPicker.IsFocused)
                    StepWidthPicker.Unfocus();
                StepWidthPicker.Focus();

            }
        }



        //Shock
        private void OnShockTappedEventMr(object sender, EventArgs e)
        {
            // Shock row on iOS; a disabled ShockAlertEnabled leaves ShockPicker closed.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    if (!viewModel.ShockAlertEnabled)
                        return;
                }


                if (ShockPicker.IsFocused)
                    ShockPicker.Unfocus();
                ShockPicker.Focus();
            }

        }

        private void OnShockTappedEventEffect(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // Android path for the shock row, identical apart from the platform it acts on.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    if (!viewModel.ShockAlertEnabled)
                        return;
                }


                if (ShockPicker.IsFocused)
                    ShockPicker.Unfocus();
                ShockPicker.Focus();
            }

        }



        //Symmetry
        private void OnSymmetryTappedEventMr(object sender, EventArgs e)
        {
            // Symmetry row on iOS, gated by SymmetryAlertEnabled before SymmetryPicker is focused.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    if (!viewModel.SymmetryAlertEnabled)
                        return;
                }


                if (SymmetryPicker.IsFocused)
                    SymmetryPicker.Unfocus();
                SymmetryPicker.Focus();
            }
        }
        private void OnSymmetryTappedEventEffect(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // Android path for the symmetry row.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    if (!viewModel.SymmetryAlertEnabled)
                        return;
                }


                if (SymmetryPicker.IsFocused)
                    SymmetryPicker.Unfocus();
                SymmetryPicker.Focus();
            }
        }

        //Cadence
        private void OnCadenceTappedEventMr(object sender, TapEventArgs e)
        {
            // This handler takes MR.Gestures TapEventArgs rather than plain EventArgs. The body is
            // the same iOS pattern, gated by CadenceAlertEnabled.
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    if (!viewModel.CadenceAlertEnabled)
                        return;
                }


                if (CadencePicker.IsFocused)
                    CadencePicker.Unfocus();
                CadencePicker.Focus();
            }
        }
        private void OnCadenceTappedEventEffect(VisualElement sender, TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            // Android path for the cadence row, using the same guard and refocus steps.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                var viewModel = BindingContext as Valvadex.ViewModels.FeedbackSensitivitySettingPageViewModel;

                if (viewModel != null)
                {
                    if (!viewModel.CadenceAlertEnabled)
                        return;
                }

                if (CadencePicker.IsFocused)
                    CadencePicker.Unfocus();
                CadencePicker.Focus();
            }
        }

        /// <summary>
        /// Pace has no picker on this page. When its alert is enabled, a tap runs
        /// NavigateToPaceAlertPageCommand instead.
        /// </summary>
        private void OnPaceTappedEventMr(object sender, TapEventArgs e)
        {
            if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                // A hard cast, unlike the soft casts in the other handlers. A BindingContext of
                // another type throws InvalidCastException here instead of skipping the check.
                var viewModel = (FeedbackSensitivitySettingPageViewModel)BindingContext;
                if (!viewModel.PaceAlertEnabled)
                    return;
                // Execute takes no argument and is reached only after PaceAlertEnabled has passed.
                viewModel?.NavigateToPaceAlertPageCommand.Execute();
            }
        }

        void OnPaceTappedEventEffect(VisualElement sender,
                                      TouchEffect.EventArgs.TouchCompletedEventArgs args)
        {
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // Same hard cast and enabled check as the iOS pace handler, so both platforms
                // navigate under the same rule.
                var viewModel = (FeedbackSensitivitySettingPageViewModel)BindingContext;
                if (!viewModel.PaceAlertEnabled)
                    return;
                // Android path to the same navigation command, triggered by TouchEffect completion
                // instead of an MR.Gestures tap.
                viewModel?.NavigateToPaceAlertPageCommand.Execute();
            }
        }
         
    }
}

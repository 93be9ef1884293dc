/*
 * Builds the fixed choices offered for each alert's sensitivity setting, plus the entry used when
 * an alert is turned off. Instances come only from the static factories, because the constructor
 * is private and every setter is private. Each factory returns a new array whose Index matches the
 * array position. AlertManager reads only UpperValue for cadence, shock, step width and vertical
 * oscillation, so their -100000 LowerValue has no effect there.
 */
using System;
using Valvadex.Services.Alert;
using Valvadex.TextResources;

namespace Valvadex.Services.Alert.Configs
{
	public class AlertPickerConfig
	{
		/// <summary>
		/// Position of the entry within the array its factory returns, starting at 0; the disabled
		/// entry also uses 0.
		/// </summary>
		public int Index { get; private set; }
		public AlertType Type { get; private set; }
		public string DisplayName { get; private set; }
		/// <summary>
		/// DisplayName and PickerDisplayName are equal except for cadence, where DisplayName adds
		/// the Common_Spm text.
		/// </summary>
		public string PickerDisplayName { get; private set; }
		public double UpperValue { get; private set; }
		public double LowerValue { get; private set; }

		private AlertPickerConfig() { }

		/// <summary>
		/// Cadence needs its own disabled entry because AlertManager feeds cadence's UpperValue to
		/// an under-threshold check, so an upper value of -100000 fires only below -100000. The
		/// shared entry's ±100000 keeps the over-threshold and outside-band checks from firing for
		/// values between -100000 and 100000.
		/// </summary>
		public static AlertPickerConfig MakeDisabledAlertConfig(bool IsCadence)
		{
			if(IsCadence){
				return new AlertPickerConfig
				{
					Index = 0,
					Type = AlertType.Disabled,
					LowerValue = -100000,
					UpperValue = -100000,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelOff,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelOff
				};
			}
			else{
				return new AlertPickerConfig
				{
					Index = 0,
					Type = AlertType.Disabled,
					LowerValue = -100000,
					UpperValue = 100000,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelOff,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelOff
				}; 
			}
		}

		/// <summary>
		/// The Low entry at index 0 has the wider band (±30), so it triggers less readily than High
		/// (±25); AlertManager clears head angle at 75% of the band.
		/// </summary>
		public static AlertPickerConfig[] MakeHeadAngleConfigs()
		{
			return new[]
			{
				new AlertPickerConfig
				{
					Index = 0,
					Type = AlertType.HeadAngle,
					LowerValue = -30,
					UpperValue = 30,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelLow,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelLow
				},
				new AlertPickerConfig
				{
					Index = 1,
					Type = AlertType.HeadAngle,
					LowerValue = -25,
					UpperValue = 25,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelHigh,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelHigh
				}
			};
		}
		/// <summary>
		/// Only UpperValue matters here; Low at 0.115 needs a larger value than High at 0.1 before
		/// an alert turns on.
		/// </summary>
		public static AlertPickerConfig[] MakeVerticalOscillationConfigs()
		{
			return new[]
			{
				new AlertPickerConfig
				{
					Index = 0,
					Type = AlertType.VerticalOscillation,
					LowerValue = -100000,
					UpperValue = 0.115,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelLow,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelLow
				},
				new AlertPickerConfig
				{
					Index = 1,
					Type = AlertType.VerticalOscillation,
					LowerValue = -100000,
					UpperValue = 0.1,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelHigh,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelHigh
				}
			};
		}
		/// <summary>
		/// As with vertical oscillation, Low (0.1955) is the higher and so less sensitive limit;
		/// High is 0.17.
		/// </summary>
		public static AlertPickerConfig[] MakeStepWidthConfigs()
		{
			return new[]
			{
				new AlertPickerConfig
				{
					Index = 0,
					Type = AlertType.StepWidth,
					LowerValue = -100000,
					UpperValue = 0.1955,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelLow,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelLow
				},
				new AlertPickerConfig
				{
					Index = 1,
					Type = AlertType.StepWidth,
					LowerValue = -100000,
					UpperValue = 0.17,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelHigh,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelHigh
				}
			};
		}
		/// <summary>
		/// Low turns on above 126.5 and High above 110; with AlertManager's 0.9 factor, they clear
		/// at 113.85 and 99.
		/// </summary>
		public static AlertPickerConfig[] MakeShockConfigs()
		{
			return new[]
			{
				new AlertPickerConfig
				{
					Index = 0,
					Type = AlertType.Shock,
					LowerValue = -100000,
					UpperValue = 126.5,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelLow,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelLow
				},
				new AlertPickerConfig
				{
					Index = 1,
					Type = AlertType.Shock,
					LowerValue = -100000,
					UpperValue = 110,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelHigh,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelHigh
				}
			};
		}
		/// <summary>
		/// Both bounds are used: Low is ±3.45 and High is ±3. AlertManager clears at 80% of the
		/// band, for example ±2.4 for High.
		/// </summary>
		public static AlertPickerConfig[] MakeSymmetryConfigs()
		{
			return new[]
			{
				new AlertPickerConfig
				{
					Index = 0,
					Type = AlertType.Symmetry,
					LowerValue = -3.45,
					UpperValue = 3.45,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelLow,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelLow
				},
				new AlertPickerConfig
				{
					Index = 1,
					Type = AlertType.Symmetry,
					LowerValue = -3,
					UpperValue = 3,
					DisplayName = TextResource.FeedbackSensitivitySettingPage_LabelHigh,
					PickerDisplayName = TextResource.FeedbackSensitivitySettingPage_LabelHigh
				}
			};
		}
		/// <summary>
		/// Nine cadence targets from 150 to 190 in steps of 5. AlertManager alerts when cadence
		/// falls below the chosen value and clears at that value plus 5; for example, &gt;170 turns
		/// on below 170 and clears at 175 or above.
		/// </summary>
		public static AlertPickerConfig[] MakeCadenceConfigs()
		{
			return new[]
			{
				new AlertPickerConfig
				{
					Index = 0,
					Type = AlertType.Cadence,
					LowerValue = -100000,
					UpperValue = 150,
					DisplayName = ">150" + TextResource.Common_Spm,
					PickerDisplayName = ">150"
				},

				new AlertPickerConfig
				{
					Index = 1,
					Type = AlertType.Cadence,
					LowerValue = -100000,
					UpperValue = 155,
					DisplayName = ">155" + TextResource.Common_Spm,
					PickerDisplayName = ">155"
				},

				new AlertPickerConfig
				{
					Index = 2,
					Type = AlertType.Cadence,
					LowerValue = -100000,
					UpperValue = 160,
					DisplayName = ">160" + TextResource.Common_Spm,
					PickerDisplayName = ">160"
				},

				new AlertPickerConfig
				{
					Index = 3,
					Type = AlertType.Cadence,
					LowerValue = -100000,
					UpperValue = 165,
					DisplayName = ">165" + TextResource.Common_Spm,
					PickerDisplayName = ">165"
				},


				new AlertPickerConfig
				{
					Index = 4,
					Type = AlertType.Cadence,
					LowerValue = -100000,
					UpperValue = 170,
					DisplayName = ">170" + TextResource.Common_Spm,
					PickerDisplayName = ">170"
				},


				new AlertPickerConfig
				{
					Index = 5,
					Type = AlertType.Cadence,
					LowerValue = -100000,
					UpperValue = 175,
					DisplayName = ">175" + TextResource.Common_Spm,
					PickerDisplayName = ">175"
				},


				new AlertPickerConfig
				{
					Index = 6,
					Type = AlertType.Cadence,
					LowerValue = -100000,
					UpperValue = 180,
					DisplayName = ">180" + TextResource.Common_Spm,
					PickerDisplayName = ">180"
				},


				new AlertPickerConfig
				{
					Index = 7,
					Type = AlertType.Cadence,
					LowerValue = -100000,
					UpperValue = 185,
					DisplayName = ">185" + TextResource.Common_Spm,
					PickerDisplayName = ">185"
				},


				new AlertPickerConfig
				{
					Index = 8,
					Type = AlertType.Cadence,
					LowerValue = -100000,
					UpperValue = 190,
					DisplayName = ">190" + TextResource.Common_Spm,
					PickerDisplayName = ">190"
				}
			};
		}
	}
}

/*
 * Maps each of the seven metric alert types to its localized spoken label from TextResource. Any
 * other value, Disabled included, throws ArgumentOutOfRangeException.
 */
using System;
using Valvadex.TextResources;

namespace Valvadex.Services.Alert
{
	public static class AlertTypeExtension
	{

		public static string ToTtsString(this AlertType type)
		{
			switch (type)
			{
				case AlertType.HeadAngle:
					return TextResource.Tts_AlertTypeHeadAngle;
				case AlertType.VerticalOscillation:
					return TextResource.Tts_AlertTypeVo;
				case AlertType.StepWidth:
					return TextResource.Tts_AlertTypeStepWidth;
				case AlertType.Shock:
					return TextResource.Tts_AlertTypeIlr;
				case AlertType.Symmetry:
					return TextResource.Tts_AlertTypeSymmetry;
				case AlertType.Cadence:
					return TextResource.Tts_AlertTypeCadence;
				case AlertType.Pace:
					return TextResource.Tts_AlertTypePace;
				default:
					throw new ArgumentOutOfRangeException(nameof(type), type, null);
			}
		}
	}
}

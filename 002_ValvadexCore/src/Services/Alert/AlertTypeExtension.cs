/*
 * Maps each AlertType to the phrase spoken for it, read from AppResources. Any value outside the
 * seven listed cases throws ArgumentOutOfRangeException, so a new AlertType member needs its own
 * case here before it can be announced.
 */
using System;
using Valvadex.Core.Properties;

namespace Valvadex.Core.Services.Alert
{
    public static class AlertTypeExtension
    {
        public static string ToTtsString(this AlertType type)
        {
            switch (type)
            {
                case AlertType.Speed:
                    return AppResources.TtsAlertTypeSpeed;
                case AlertType.Cadence:
                    return AppResources.TtsAlertTypeCadence;
                case AlertType.Ilr:
                    return AppResources.TtsAlertTypeIlr;
                case AlertType.HeadAngle:
                    return AppResources.TtsAlertTypeHeadAngle;
                case AlertType.StepWidth:
                    return AppResources.TtsAlertTypeStepWidth;
                case AlertType.VerticalOscillation:
                    return AppResources.TtsAlertTypeVo;
                case AlertType.Symmetry:
                    return AppResources.TtsAlertTypeSymmetry;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }
    }
}

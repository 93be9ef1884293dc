/*
 * Holds one alert's type, signed weight and time; AbsoluteWeight returns the weight's magnitude.
 */
using System;

namespace Valvadex.Core.Services.Alert
{
	public class AlertBean
	{
		public Valvadex.Services.Alert.AlertType Type { get; set; }
		public double Weight { get; set; }
		public double AbsoluteWeight => Math.Abs(Weight);
		public DateTime TimeStamp { get; set; }
	}
}

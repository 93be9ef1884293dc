/*
 * Defines a Xamarin.Forms ListView subclass whose empty constructor adds no behavior.
 */
namespace Valvadex.Core.UserControl
{
	public class NoEffectListView : Xamarin.Forms.ListView
	{
		public NoEffectListView()
		{
		}
	}
}

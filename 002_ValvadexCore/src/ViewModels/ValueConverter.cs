/*
 * Delegate that maps one double value to another, converted double.
 */
namespace Valvadex.Core.ViewModels
{
    public delegate double ValueConverter(double original);
}

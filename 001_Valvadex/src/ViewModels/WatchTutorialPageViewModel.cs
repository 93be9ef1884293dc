/*
 * Signature for a function that maps one double value to another.
 */
namespace Valvadex.ViewModels
{
    public delegate double ValueConverter(double original);
}

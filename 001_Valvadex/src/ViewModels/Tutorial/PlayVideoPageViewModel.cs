/*
 * Products and manufacturers a tutorial video can be chosen for.
 */
namespace Valvadex.ViewModels.Tutorial
{
    public enum ProductType
    {
        RunFreeProBio,
        XShock,
        Blade,
        HA_ET65BV,
        HA_ET870BV
    }

    public enum Manufacturer
    {
        JVC,
        SOUL
    }
}

/*
 * Enum of app codes; declaration order sets their integer values from 0.
 */
namespace BranoLia.Support
{
    public enum AppCode
    {
        SOUL_FIT,
        Runspect,
        Valvadex_Test,
        Valvadex_Uat,
        Vgd,
        IXROVEL,
        ANS
    }
}

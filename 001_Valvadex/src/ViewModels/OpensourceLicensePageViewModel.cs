namespace Valvadex.ViewModels
{
    /// <summary>
    /// オープンソースライセンスページのViewModel
    /// </summary>
    public class OpensourceLicensePageViewModel
    {
    }
}

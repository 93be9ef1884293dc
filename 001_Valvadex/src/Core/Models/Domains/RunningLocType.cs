namespace Valvadex.Core.Models.Domains
{
    /// <summary>
    /// RunningLocation.Type 값
    /// </summary>
    public enum RunningLocType
    {
        Path = RunningLocation.TypeReal,
    }
}

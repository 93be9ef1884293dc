namespace Valvadex.Core.Models.Bean
{
    internal interface IRequestBean
    {
        string ToJsonString();
    }
}

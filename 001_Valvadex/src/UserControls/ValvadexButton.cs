namespace Valvadex.UserControls
{
    /// <summary>
    /// 로그인 서비스 (Facebook, Google, Apple) 버튼, ValvadexTheme의 ValvadexButton*Style이 쓴다
    /// </summary>
    public class ValvadexButton : ExtendedButton
    {
    }
}

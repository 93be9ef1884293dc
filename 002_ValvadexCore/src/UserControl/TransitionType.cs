/*
 * Seven transition styles: none, fade, four slide directions, and push.
 */
namespace Valvadex.Core.UserControl
{
    public enum TransitionType
    {
        None, Fade, SlideFromLeft, SlideFromRight, SlideFromTop, SlideFromBottom, Push
    }
}

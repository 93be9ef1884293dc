/*
 * Scaling modes, and the normal, pressed and disabled states, for a rounded button.
 */
namespace Valvadex.UserControls
{
    public enum AspectEx
    {
        AspectFit,
        AspectFill,
        Fill,
        Uniform,
        None,
    }

    public enum ButtonState
    {
        Normal,
        Pressed,
        Disabled,
    }
}

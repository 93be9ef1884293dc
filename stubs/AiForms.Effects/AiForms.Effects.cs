// Stand-in for AiForms.Effects (not served here): the attached border, command and number-picker settings the pages set.
// A tap is the host executing AddCommand.Command; picking a number is the host setting AddNumberPicker.Number (bound two-way).
using System.Windows.Input;
using Xamarin.Forms;

namespace AiForms.Effects
{
    public static class Border
    {
        public static readonly BindableProperty RadiusProperty =
            BindableProperty.CreateAttached("Radius", typeof(double), typeof(Border), 0d);

        public static double GetRadius(BindableObject view)
        {
            return (double)view.GetValue(RadiusProperty);
        }

        public static void SetRadius(BindableObject view, double value)
        {
            view.SetValue(RadiusProperty, value);
        }
    }

    public static class AddCommand
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(AddCommand), null);

        public static ICommand GetCommand(BindableObject view)
        {
            return (ICommand)view.GetValue(CommandProperty);
        }

        public static void SetCommand(BindableObject view, ICommand value)
        {
            view.SetValue(CommandProperty, value);
        }
    }

    public static class AddNumberPicker
    {
        /// <summary>
        /// Setting On only stores the flag here; in AiForms.Effects turning it on attaches the
        /// number-picker effect to the view, so in this stub no picker opens and Number changes
        /// only when set directly.
        /// </summary>
        public static readonly BindableProperty OnProperty =
            BindableProperty.CreateAttached("On", typeof(bool), typeof(AddNumberPicker), false);

        public static readonly BindableProperty MinProperty =
            BindableProperty.CreateAttached("Min", typeof(int), typeof(AddNumberPicker), 0);

        public static readonly BindableProperty MaxProperty =
            BindableProperty.CreateAttached("Max", typeof(int), typeof(AddNumberPicker), 0);

        public static readonly BindableProperty NumberProperty =
            BindableProperty.CreateAttached("Number", typeof(int), typeof(AddNumberPicker), 0, BindingMode.TwoWay);

        public static bool GetOn(BindableObject view)
        {
            return (bool)view.GetValue(OnProperty);
        }

        public static void SetOn(BindableObject view, bool value)
        {
            view.SetValue(OnProperty, value);
        }

        public static int GetMin(BindableObject view)
        {
            return (int)view.GetValue(MinProperty);
        }

        public static void SetMin(BindableObject view, int value)
        {
            view.SetValue(MinProperty, value);
        }

        public static int GetMax(BindableObject view)
        {
            return (int)view.GetValue(MaxProperty);
        }

        public static void SetMax(BindableObject view, int value)
        {
            view.SetValue(MaxProperty, value);
        }

        public static int GetNumber(BindableObject view)
        {
            return (int)view.GetValue(NumberProperty);
        }

        public static void SetNumber(BindableObject view, int value)
        {
            view.SetValue(NumberProperty, value);
        }
    }
}

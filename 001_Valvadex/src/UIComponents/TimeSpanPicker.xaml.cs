/*
 * Provides a minutes-and-seconds picker whose choices are bounded by MinTimeSpan and MaxTimeSpan
 * and whose result is written to TimeSpan. Minutes is stored as an offset from
 * MinTimeSpan.Minutes, so 0 means the lowest minute. Seconds is an offset from MinTimeSpan.Seconds
 * only while that lowest minute is selected; otherwise it is a plain second. Changing MaxTimeSpan
 * rebuilds MinuteNumbers. Changing Minutes rebuilds SecondNumbers, converts Seconds between its
 * two meanings and recomputes TimeSpan, and changing Seconds recomputes TimeSpan. Only the minute
 * and second parts of the bounds are read, and MinTimeSpan has no change handler, so it must be
 * set before MaxTimeSpan and DefaultTimeSpan, whose handlers read it.
 */
using Valvadex.UserControls;
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TimeSpanPicker : ContentView
    {
        #region TimeSpan
        /// <summary>
        /// Output value, written only by the Minutes and Seconds handlers. It reads 0:05:30 until
        /// one of them runs, and nothing in this class reads it back.
        /// </summary>
        public static readonly BindableProperty TimeSpanProperty = BindableProperty.Create(
           propertyName: "TimeSpan",
           returnType: typeof(TimeSpan),
           defaultValue: new TimeSpan(0,5,30),
           declaringType: typeof(TimeSpanPicker),
           defaultBindingMode: BindingMode.OneWay);

        public TimeSpan TimeSpan
        {
            get { return (TimeSpan)GetValue(TimeSpanProperty); }
            set { SetValue(TimeSpanProperty, value); }
        }
        #endregion

        #region Default
        public static readonly BindableProperty DefaultTimeSpanProperty = BindableProperty.Create(
           propertyName: nameof(DefaultTimeSpan),
           returnType: typeof(TimeSpan),
           defaultValue: default,
           declaringType: typeof(TimeSpanPicker),
           defaultBindingMode: BindingMode.OneWay,
           propertyChanged: DefaultTimeSpanPropertyChanged);

        static void DefaultTimeSpanPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var TimeSpanPicker = bindable as TimeSpanPicker;
            if (TimeSpanPicker == null) return;
            // Converts to an offset: a default of 0:04:20 with MinTimeSpan 0:02:15 gives Minutes
            // 2. Minutes is assigned before Seconds, so the Minutes handler rebuilds SecondNumbers
            // first; Seconds then receives the raw default second.
            TimeSpanPicker.Minutes = TimeSpanPicker.DefaultTimeSpan.Minutes - TimeSpanPicker.MinTimeSpan.Minutes;
            TimeSpanPicker.Seconds = TimeSpanPicker.DefaultTimeSpan.Seconds;
        }

        public TimeSpan DefaultTimeSpan
        {
            get { return (TimeSpan)GetValue(DefaultTimeSpanProperty); }
            set { SetValue(DefaultTimeSpanProperty, value); }
        }
        #endregion
        #region Min
        /// <summary>
        /// With no change handler, setting this later does not rebuild MinuteNumbers or shift an
        /// already stored Minutes offset.
        /// </summary>
        public static readonly BindableProperty MinTimeSpanProperty = BindableProperty.Create(
           propertyName: nameof(MinTimeSpan),
           returnType: typeof(TimeSpan),
           defaultValue: default,
           declaringType: typeof(TimeSpanPicker),
           defaultBindingMode: BindingMode.OneWay);

        public TimeSpan MinTimeSpan
        {
            get { return (TimeSpan)GetValue(MinTimeSpanProperty); }
            set { SetValue(MinTimeSpanProperty, value); }
        }
        #endregion
        #region Max
        public static readonly BindableProperty MaxTimeSpanProperty = BindableProperty.Create(
           propertyName: nameof(MaxTimeSpan),
           returnType: typeof(TimeSpan),
           defaultValue: default,
           declaringType: typeof(TimeSpanPicker),
           defaultBindingMode: BindingMode.OneWay,
           propertyChanged: MaxTimeSpanPropertyChanged);

        static void MaxTimeSpanPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var TimeSpanPicker = bindable as TimeSpanPicker;
            if (TimeSpanPicker == null) return;
            // Enumerable.Range throws on a negative count, so a Max minute more than one below the
            // Min minute leaves MinuteNumbers unchanged. A Max minute exactly one below gives an
            // empty list.
            if (TimeSpanPicker.MaxTimeSpan.Minutes - TimeSpanPicker.MinTimeSpan.Minutes + 1 < 0) return;
            // Inclusive list of real minutes: Min 0:02:15 and Max 0:07:40 give a count of 6 and
            // the values 2..7, so a list position equals the Minutes offset.
            TimeSpanPicker.MinuteNumbers = Enumerable.Range(TimeSpanPicker.MinTimeSpan.Minutes, TimeSpanPicker.MaxTimeSpan.Minutes - TimeSpanPicker.MinTimeSpan.Minutes + 1).ToArray();
        }

        public TimeSpan MaxTimeSpan
        {
            get { return (TimeSpan)GetValue(MaxTimeSpanProperty); }
            set { SetValue(MaxTimeSpanProperty, value); }
        }
        #endregion

        #region Minute-prop

        public static readonly BindableProperty MinutesProperty = BindableProperty.Create(
           propertyName: nameof(Minutes),
           returnType: typeof(int),
           defaultValue: default,
           declaringType: typeof(TimeSpanPicker),
           defaultBindingMode: BindingMode.OneWay,
           propertyChanged: MinutesPropertyChanged);

        /// <summary>
        /// Each branch identifies the real minute as the new offset plus the Min minute. Assigning
        /// Seconds here fires SecondsPropertyChanged, which already rebuilds TimeSpan from the new
        /// Minutes; the TimeSpan assignment after it in each branch writes the final value.
        /// </summary>
        static void MinutesPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var Pickeroldvalue = (int)oldvalue;
            var Pickernewvalue = (int)newvalue;
            var TimeSpanPicker = bindable as TimeSpanPicker;
            if (TimeSpanPicker == null) return;
            // True only when the new offset is 0, the lowest minute. SecondNumbers shrinks to
            // MinTimeSpan.Seconds..59, and Seconds becomes an offset into that list.
            if (TimeSpanPicker.MinTimeSpan.Minutes == Pickernewvalue+ TimeSpanPicker.MinTimeSpan.Minutes)
            {
                TimeSpanPicker.SecondNumbers = Enumerable.Range(TimeSpanPicker.MinTimeSpan.Seconds, 60- TimeSpanPicker.MinTimeSpan.Seconds).ToArray();
                if (TimeSpanPicker.Seconds >= TimeSpanPicker.MinTimeSpan.Seconds)
                {
                    // With Min 0:02:15, second 40 becomes offset 25, and TimeSpan is 0:02:40.
                    TimeSpanPicker.Seconds = TimeSpanPicker.Seconds- TimeSpanPicker.MinTimeSpan.Seconds;
                    TimeSpanPicker.TimeSpan = new TimeSpan(0, Pickernewvalue + TimeSpanPicker.MinTimeSpan.Minutes, TimeSpanPicker.Seconds + TimeSpanPicker.MinTimeSpan.Seconds);
                }
                else
                {
                    // A second below the minimum falls back to offset 0, which is the minimum
                    // second, giving 0:02:15.
                    TimeSpanPicker.Seconds = 0;
                    TimeSpanPicker.TimeSpan = new TimeSpan(0, Pickernewvalue + TimeSpanPicker.MinTimeSpan.Minutes, TimeSpanPicker.Seconds + TimeSpanPicker.MinTimeSpan.Seconds);
                }
            }
            else if (TimeSpanPicker.MaxTimeSpan.Minutes == Pickernewvalue+ TimeSpanPicker.MinTimeSpan.Minutes)
            {
                // Coming straight from the lowest minute, Seconds is still an offset, so the
                // minimum second is added back before clamping.
                if (Pickeroldvalue + TimeSpanPicker.MinTimeSpan.Minutes == TimeSpanPicker.MinTimeSpan.Minutes)
                {
                    TimeSpanPicker.Seconds = TimeSpanPicker.Seconds + TimeSpanPicker.MinTimeSpan.Seconds;
                }
                // The clamp runs before the list shrinks: with Max 0:07:40, second 50 becomes 40
                // and the list becomes 0..40.
                if (TimeSpanPicker.MaxTimeSpan.Seconds < TimeSpanPicker.Seconds)
                {
                    TimeSpanPicker.Seconds = TimeSpanPicker.MaxTimeSpan.Seconds;
                }
                TimeSpanPicker.SecondNumbers = Enumerable.Range(0, TimeSpanPicker.MaxTimeSpan.Seconds+1).ToArray();
                TimeSpanPicker.TimeSpan = new TimeSpan(0, Pickernewvalue + TimeSpanPicker.MinTimeSpan.Minutes, TimeSpanPicker.Seconds);
            }
            else if (Pickeroldvalue + TimeSpanPicker.MinTimeSpan.Minutes == TimeSpanPicker.MinTimeSpan.Minutes)
            {
                TimeSpanPicker.SecondNumbers = Enumerable.Range(0, 60).ToArray();
                if (!(TimeSpanPicker.Seconds +TimeSpanPicker.MinTimeSpan.Seconds > 60))
                {
                    TimeSpanPicker.Seconds = TimeSpanPicker.Seconds + TimeSpanPicker.MinTimeSpan.Seconds;
                }
                TimeSpanPicker.TimeSpan = new TimeSpan(0, Pickernewvalue + TimeSpanPicker.MinTimeSpan.Minutes, TimeSpanPicker.Seconds);
            }
            else
            {
                // A middle minute reached from another non-lowest minute: Seconds is already a
                // real second, so it is used directly.
                TimeSpanPicker.SecondNumbers = Enumerable.Range(0, 60).ToArray();
                TimeSpanPicker.TimeSpan = new TimeSpan(0, Pickernewvalue + TimeSpanPicker.MinTimeSpan.Minutes, TimeSpanPicker.Seconds % 60);
            }
        }

        /// <summary>
        /// Offset from MinTimeSpan.Minutes, not a real minute.
        /// </summary>
        public int Minutes
        {
            get { return (int)GetValue(MinutesProperty); }
            set { SetValue(MinutesProperty, value); }
        }
        #endregion

        #region Second-prop

        public static readonly BindableProperty SecondsProperty = BindableProperty.Create(
           propertyName: nameof(Seconds),
           returnType: typeof(int),
           defaultValue: default,
           declaringType: typeof(TimeSpanPicker),
           defaultBindingMode: BindingMode.OneWay,
           propertyChanged: SecondsPropertyChanged);

        static void SecondsPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var TimeSpanPicker = bindable as TimeSpanPicker;
            if (TimeSpanPicker == null) return;
			// True only while the offset is 0. In that case Seconds is an offset, so the minimum
			// second is added; otherwise Seconds is used as is. TimeSpan is rewritten on every
			// change.
			if (TimeSpanPicker.MinTimeSpan.Minutes == TimeSpanPicker.Minutes + TimeSpanPicker.MinTimeSpan.Minutes)
            {
                TimeSpanPicker.TimeSpan = new TimeSpan(0, TimeSpanPicker.Minutes + TimeSpanPicker.MinTimeSpan.Minutes, TimeSpanPicker.Seconds + TimeSpanPicker.MinTimeSpan.Seconds);
            }
            else
            {
                TimeSpanPicker.TimeSpan = new TimeSpan(0, TimeSpanPicker.Minutes + TimeSpanPicker.MinTimeSpan.Minutes, TimeSpanPicker.Seconds);
            }
        }

        public int Seconds
        {
            get { return (int)GetValue(SecondsProperty); }
            set { SetValue(SecondsProperty, value); }
        }
        #endregion


        #region SecondNumbers
        /// <summary>
        /// The default array is created once in the static initializer and shared by every picker
        /// until a handler assigns a new array. Handlers replace the array and never change its
        /// contents.
        /// </summary>
        public static readonly BindableProperty SecondNumbersProperty = BindableProperty.Create(
         propertyName: "SecondNumbers",
         returnType: typeof(int[]),
         defaultValue: Enumerable.Range(0, 60).ToArray(),
         declaringType: typeof(TimeSpanPicker),
         defaultBindingMode: BindingMode.OneWay);

        public int[] SecondNumbers
        {
            get { return (int[])GetValue(SecondNumbersProperty); }
            set { SetValue(SecondNumbersProperty, value); }
        }
        #endregion

        #region MinuteNumbers
        /// <summary>
        /// Minutes 0..9 are offered until MaxTimeSpan is set and its handler rebuilds this list.
        /// </summary>
        public static readonly BindableProperty MinuteNumbersProperty = BindableProperty.Create(
         propertyName: "MinuteNumbers",
         returnType: typeof(int[]),
         defaultValue: Enumerable.Range(0, 10).ToArray(),
         declaringType: typeof(TimeSpanPicker),
         defaultBindingMode: BindingMode.OneWay);

        public int[] MinuteNumbers
        {
            get { return (int[])GetValue(MinuteNumbersProperty); }
            set { SetValue(MinuteNumbersProperty, value); }
        }
        #endregion

        public TimeSpanPicker()
        {
            InitializeComponent();
        }
    }
}

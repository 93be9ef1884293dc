/*
 * Wraps a titled text entry as one reusable view whose bindable properties are copied onto the
 * inner TitleLabel and TextEntry controls by property-changed callbacks. Title, Placeholder,
 * IsPassword and Keyboard flow one way, from this view into the inner controls. Text also flows
 * back: typing in TextEntry raises TextChanged, which assigns Text, so a two-way binding sees the
 * typed value. A property left at its default never runs its callback, so the inner control keeps
 * whatever the XAML gave it until a value is set.
 */
using Xamarin.Forms;
using System.Collections.Generic;
using Xamarin.Forms.Xaml;
using Valvadex.UserControls;

namespace Valvadex.UIComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TitledEntry : ContentView
    {
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }

        public bool IsPassword
        {
            get { return (bool)GetValue(IsPasswordProperty); }
            set { SetValue(IsPasswordProperty, value); }
        }

        public Keyboard Keyboard
        {
            get { return (Keyboard)GetValue(KeyboardProperty); }
            set { SetValue(KeyboardProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public static readonly BindableProperty TitleProperty =
        BindableProperty.Create("Title", typeof(string), typeof(TitledEntry), null, BindingMode.OneWay, null,
                                TitlePropertyChanged);
        public static readonly BindableProperty PlaceholderProperty =
        BindableProperty.Create("Placeholder", typeof(string), typeof(TitledEntry), null, BindingMode.OneWay, null,
                                PlaceholderPropertyChanged);
        public static readonly BindableProperty IsPasswordProperty =
            BindableProperty.Create("IsPassword", typeof(bool), typeof(TitledEntry), false, BindingMode.OneWay, null,
                                IsPasswordPropertyChanged);
        public static readonly BindableProperty KeyboardProperty =
        BindableProperty.Create("Keyboard", typeof(Keyboard), typeof(TitledEntry), Keyboard.Plain, BindingMode.OneWay, null,
                                KeyboardPropertyChanged);
        /// <summary>
        /// TwoWay is the default binding mode here, so a binding on Text pushes text typed by the
        /// user back to its source without needing Mode set at the binding site.
        /// </summary>
        public static readonly BindableProperty TextProperty =
        BindableProperty.Create("Text", typeof(string), typeof(TitledEntry), null, BindingMode.TwoWay, null,
                                TextPropertyChanged);

        static void TitlePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // The as-cast plus null check makes each callback do nothing if it is ever called with
            // a bindable that is not a TitledEntry.
            TitledEntry titledEntry = bindable as TitledEntry;

            if (titledEntry == null)
                return;

            titledEntry.TitleLabel.Text = newvalue as string;
        }

        static void PlaceholderPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            TitledEntry titledEntry = bindable as TitledEntry;

            if (titledEntry == null)
                return;

            titledEntry.TextEntry.Placeholder = newvalue as string;
        }

        static void TextPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            TitledEntry titledEntry = bindable as TitledEntry;

            if (titledEntry == null)
                return;

            titledEntry.TextEntry.Text = newvalue as string;
        }

        static void IsPasswordPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            TitledEntry titledEntry = bindable as TitledEntry;

            if (titledEntry == null)
                return;

            // The boxed bool unboxes through bool?, and any value that is not a bool falls back to
            // false, so the entry is never masked by mistake.
            titledEntry.TextEntry.IsPassword = (newvalue as bool?).GetValueOrDefault();
        }

        /// <summary>
        /// A value that is not a Keyboard becomes null through the as-cast and is assigned to the
        /// inner entry as such.
        /// </summary>
        static void KeyboardPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            TitledEntry titledEntry = bindable as TitledEntry;

            if (titledEntry == null)
                return;

            ((InputView)titledEntry.TextEntry).Keyboard = newvalue as Keyboard;
        }

        public TitledEntry()
        {
            InitializeComponent();
            // Subscribing only after InitializeComponent is required because TextEntry is created
            // by the XAML load and is null before it.
            TextEntry.TextChanged += EntryTextChanged;
        }

        void EntryTextChanged(object sender, TextChangedEventArgs e)
        {
            var newTextValue = e.NewTextValue;
            var oldTextValue = e.OldTextValue;

            if (newTextValue != oldTextValue)
            {
                // Setting Text runs TextPropertyChanged, which writes the same string back into
                // TextEntry, so no further change follows and the two stay in step.
                Text = newTextValue;
            }
        }
    }
}

/*
 * Lets a toolbar item be shown or hidden through a bindable flag: changing IsVisible adds the item
 * to, or removes it from, the ToolbarItems of the ContentPage that is its parent, with the list
 * change queued on the main thread.
 */
namespace Valvadex.UserControls
{
    using System;
    using Prism;
    using Prism.Ioc;
    using Prism.Commands;
    using Xamarin.Forms;
    using Xamarin.Essentials;

    public class BindableToolbarItem : ToolbarItem
    {
        public static readonly BindableProperty IsVisibleProperty =
            BindableProperty.Create(nameof(IsVisible), typeof(bool), typeof(BindableToolbarItem), true, BindingMode.OneWay, null,OnIsVisibleChanged);

        public bool IsVisible
        {
            get => (bool)GetValue(IsVisibleProperty);
            set => SetValue(IsVisibleProperty, value);
        }

        private static void OnIsVisibleChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            // Nothing happens while the item has no parent, so a value set before it joins a page
            // only acts on the next change; the parent must be a ContentPage or the cast throws.
            if (bindable is BindableToolbarItem menu && menu.Parent != null)
            {
                var items = ((ContentPage)menu.Parent).ToolbarItems;
                // The Contains checks keep the item from being added twice or removed when absent.
                if ((bool)newvalue && !items.Contains(menu))
                {
                    MainThread.BeginInvokeOnMainThread(() => { items.Add(menu); });
                }
                else if (!(bool)newvalue && items.Contains(menu))
                {
                    MainThread.BeginInvokeOnMainThread(() => { items.Remove(menu); });
                }

            }
        }
    }
}

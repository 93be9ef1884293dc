using System;
using System.Resources;
using Valvadex.Core.Properties;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Core.Support.i18n
{
    /// <summary>
    /// {i18n:Translate Key} of the older generation: the string of Key in AppResources (Key itself when missing)
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // A null key yields an empty string rather than the key.
            if (Text == null) return string.Empty;

            try
            {
                return AppResources.ResourceManager.GetString(Text, AppResources.Culture) ?? Text;
            }
            catch (MissingManifestResourceException)
            {
                return Text;
            }
        }
    }
}

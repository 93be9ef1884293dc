/*
 * Supplies localized text to XAML markup from the TextResource resource manager, falling back to
 * the key itself.
 */
using System;
using System.Resources;
using Valvadex.TextResources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Valvadex.Helpers
{
    /// <summary>
    /// XAML의 {i18n:Translate Key}, TextResource에서 Key의 문자열을 찾는다 (없으면 Key 그대로)
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        public string Text { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            // With no key, an empty string is returned rather than null.
            if (Text == null) return string.Empty;

            try
            {
                // GetString returns null for an unknown key, so the key is shown instead. This
                // leaves missing translations visible on screen.
                return TextResource.ResourceManager.GetString(Text, TextResource.Culture) ?? Text;
            }
            catch (MissingManifestResourceException)
            {
                // A missing resource set also falls back to the key instead of failing the page
                // load.
                return Text;
            }
        }
    }
}

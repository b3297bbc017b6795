using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace handyCubes.Markupextensions
{
    /// <summary>
    /// {local:ImageResource Source=...}: Source names an embedded resource of this assembly.
    /// </summary>
    [ContentProperty(nameof(Source))]
    public class ImageResourceExtension : IMarkupExtension
    {
        public string Source { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return ImageSource.FromResource(Source, typeof(ImageResourceExtension).Assembly);
        }
    }
}

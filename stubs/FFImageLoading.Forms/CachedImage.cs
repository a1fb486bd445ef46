// Stand-in for FFImageLoading.Forms (not served by any registry here): CachedImage is a Xamarin.Forms Image
// that also keeps the list of transformations set on it (held, not applied).
using System.Collections.Generic;
using FFImageLoading.Work;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class CachedImage : Image
    {
        public static readonly BindableProperty TransformationsProperty = BindableProperty.Create(
            nameof(Transformations), typeof(List<ITransformation>), typeof(CachedImage),
            defaultValueCreator: _ => new List<ITransformation>());

        public List<ITransformation> Transformations
        {
            get => (List<ITransformation>)GetValue(TransformationsProperty);
            set => SetValue(TransformationsProperty, value);
        }
    }
}

// Stand-in for FFImageLoading.Transformations (not served by any registry here): the transformations the app
// sets on a CachedImage, as classes that hold their values.
using FFImageLoading.Work;

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
        public double BorderSize { get; set; }
        public string BorderHexColor { get; set; }
        public string Key => $"Circle;{BorderSize};{BorderHexColor}";
    }

    public class CornersTransformation : ITransformation
    {
        public double Radius { get; set; }
        public double BorderSize { get; set; }
        public string BorderColor { get; set; }
        public bool TopLeft { get; set; }
        public bool TopRight { get; set; }
        public bool BottomLeft { get; set; }
        public bool BottomRight { get; set; }
        public string Key => $"Corners;{Radius};{BorderSize};{BorderColor};{TopLeft};{TopRight};{BottomLeft};{BottomRight}";
    }
}

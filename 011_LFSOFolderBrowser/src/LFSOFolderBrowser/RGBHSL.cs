using System.Drawing;

namespace LFSOFolderBrowser
{
    /// <summary>
    /// Hue (degrees, 0 to 360), saturation and lightness (0 to 1) of a colour.
    /// </summary>
    internal static class RGBHSL
    {
        public struct HSL
        {
            public double H;
            public double S;
            public double L;
        }

        public static HSL RGB_to_HSL(Color color)
        {
            return new HSL { H = color.GetHue(), S = color.GetSaturation(), L = color.GetBrightness() };
        }
    }
}

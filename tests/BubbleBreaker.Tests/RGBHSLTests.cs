/*
 * Checks the colour conversions behind the bubble shading: that RGB_to_HSL gives the expected
 * lightness, and that SetBrightness changes lightness while keeping the hue.
 */
using System.Drawing;
using Xunit;

namespace BubbleBreaker.Tests
{
    public class RGBHSLTests
    {
        [Fact]
        public void RGB_to_HSL_GivesTheLightness()
        {
            Assert.Equal(0.5, RGBHSL.RGB_to_HSL(Color.Blue).L, 3);
            Assert.Equal(0.46, RGBHSL.RGB_to_HSL(Color.FromArgb(235, 235, 0)).L, 2);
            Assert.Equal(1, RGBHSL.RGB_to_HSL(Color.White).L, 3);
            Assert.Equal(0, RGBHSL.RGB_to_HSL(Color.Black).L, 3);
        }

        [Fact]
        public void SetBrightness_KeepsTheHue()
        {
            Color dark = RGBHSL.SetBrightness(Color.Red, 0.25);
            // At lightness 0.25, q is 0.5 and p is 0, so red is 0.5 × 255 = 127.5, which may round
            // either way.
            Assert.InRange(dark.R, 127, 128);
            Assert.Equal(0, dark.G);
            Assert.Equal(0, dark.B);
            Assert.Equal(Color.White.ToArgb(), RGBHSL.SetBrightness(Color.Red, 1).ToArgb());
            foreach (Color c in new[] { Color.Blue, Color.FromArgb(235, 235, 0), Color.Red, Color.FromArgb(200, 0, 200), Color.FromArgb(0, 255, 0), Color.FromArgb(90, 90, 90) })
            {
                // Setting a colour's own lightness must give back the same colour, a round trip
                // through HSL for each default colour and a grey.
                Assert.Equal(c.ToArgb(), RGBHSL.SetBrightness(c, RGBHSL.RGB_to_HSL(c).L).ToArgb());
            }
        }
    }
}

using System;
using System.Drawing;

namespace BubbleBreaker 
{
	// Converts colours between RGB and HSL, for the shading of the bubbles
	internal static class RGBHSL 
	{
		// A colour as hue, saturation and lightness, each from 0 to 1
		internal class HSL 
		{
			internal double H;
			internal double S;
			internal double L;
		}

		internal static HSL RGB_to_HSL(Color c) 
		{
			HSL hsl = new HSL();
			hsl.H = c.GetHue() / 360.0;
			hsl.S = c.GetSaturation();
			hsl.L = c.GetBrightness();
			return hsl;
		}

		internal static Color HSL_to_RGB(HSL hsl) 
		{
			// q and p are the largest and smallest of the three channels
			double q = hsl.L < 0.5 ? hsl.L * (1 + hsl.S) : hsl.L + hsl.S - hsl.L * hsl.S;
			double p = 2 * hsl.L - q;
			return Color.FromArgb(Channel(p, q, hsl.H + 1.0 / 3), 
				Channel(p, q, hsl.H), Channel(p, q, hsl.H - 1.0 / 3));
		}

		// One channel, from its hue offset t
		private static int Channel(double p, double q, double t) 
		{
			if (t < 0) {t += 1;}
			if (t > 1) {t -= 1;}
			double v = p;
			if (t < 1.0 / 6) 
			{
				v = p + (q - p) * 6 * t;
			}
			else if (t < 0.5) 
			{
				v = q;
			}
			else if (t < 2.0 / 3) 
			{
				v = p + (q - p) * (2.0 / 3 - t) * 6;
			}
			return (int)Math.Round(v * 255);
		}

		// The same colour with its lightness set, 0 black, 0.5 the full hue, 1 white
		internal static Color SetBrightness(Color c, double brightness) 
		{
			HSL hsl = RGB_to_HSL(c);
			hsl.L = brightness;
			return Color.FromArgb(c.A, HSL_to_RGB(hsl));
		}
	}
}

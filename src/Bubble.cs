/*
 * Paints one board bubble onto a caller-supplied Graphics at a given point, in one of three looks
 * chosen by its flags. With no flag set it draws a plain shaded ellipse. Hover gives an animated
 * pulsing ellipse with red edge lines and an optional score badge, and Blink alone gives the
 * shaded ellipse with a stronger outline and edge lines. Hover wins over Blink, and a bubble whose
 * Alive is false draws nothing. The pulse state lives in the bubble, so each Draw call advances it
 * one step and its speed follows how often the caller repaints.
 */
using System.Drawing;
using System.Windows.Forms;

namespace BubbleBreaker 
{
	// Represents an ellipse on the board
	internal class Bubble 
	{
		private bool _Hover = false;
		private bool _Blink = false;
		private bool _Alive = true;
		private bool _RightShift = false;
		private Color _color;
		private int _size = 18;
		private int _score = 0;
		private bool _grow = false;
		/// <summary>
		/// Current shrink of the hover pulse: the pulsing ellipse is drawn (_size - _gsize) wide
		/// and shifted by _gsize/2 so it stays centred.
		/// </summary>
		private int _gsize;
		/// <summary>
		/// Not used as a real rectangle: X, Y, Width and Height each act as a flag, and a value of
		/// 1 asks DrawBorders for that edge line.
		/// </summary>
		private Rectangle _border;
		
		internal Color color 
		{
			get 
			{
				return _color;
			}
			set 
			{
				_color = value;
			}
		}
		
		internal bool Hover 
		{
			get 
			{
				return _Hover;
			}
			set 
			{
				_Hover = value;
			}
		}

		internal bool Blink 
		{
			get 
			{
				return _Blink;
			}
			set 
			{
				_Blink = value;
			}
		}

		internal bool Alive 
		{
			get 
			{
				return _Alive;
			}
			set 
			{
				_Alive = value;
			}
		}

		internal bool RightShift 
		{
			get 
			{
				return _RightShift;
			}
			set 
			{
				_RightShift = value;
			}
		}
		
		internal int Size 
		{
			get 
			{
				return _size;
			}
			set 
			{
				_size = value;
				// Setting the shrink to the full size makes the next hover frame start from a
				// zero-width ellipse, not from a shrink scaled to the old size.
				_gsize = value;
			}
		}

		internal int Score 
		{
			get 
			{
				return _score;
			}
			set 
			{
				_score = value;
			}
		}

		internal Rectangle Border 
		{
			get 
			{
				return _border;
			}
			set 
			{
				_border = value;
			}
		}

		// Draw the ellipse at the Location
		internal void Draw(Point Location, Graphics g) 
		{
			// Drawn void of dead - that makes game logic easier
			if (!(Alive)) {return;}

			// Regualar drawing, with a "bevel" and light-shadow effect
			if (!(_Hover || _Blink)) 
			{
				// Three stacked fills give the bevel: a base at 75% of the color's lightness, the
				// pure color inset, and a pale highlight; at size 18 these are 15, 10 and 2 by 4
				// pixels wide, the inner two offset 1 and 3 pixels.
				g.FillEllipse(new SolidBrush(RGBHSL.SetBrightness(_color, 
					RGBHSL.RGB_to_HSL(_color).L * 0.75)), Location.X, 
					Location.Y, (int)(_size * 0.85), 
					(int)(_size * 0.85));
				g.FillEllipse(new SolidBrush(_color), Location.X + 
					(int)(_size * 0.11), Location.Y + 
					(int)(_size * 0.11), (int)
					(_size * 0.6), (int)(_size * 0.6));
				g.FillEllipse(new SolidBrush(RGBHSL.SetBrightness 
					(_color, 0.9)), Location.X + (int)
					(_size * 0.2), Location.Y + (int)(_size * 
					0.2), (int)(_size * 0.16), (int)
					(_size * 0.25));

				using (Pen blackPen = new Pen(new SolidBrush(
					Color.FromArgb(128, Color.Black)),1))
				{
				
					g.DrawEllipse(blackPen, Location.X, Location.Y,
						(int)(_size * 0.85), 
						(int)(_size * 0.85));

				}
				return;
			}

			// For hovering ellipses, it contains a "white-box"-hover effect
			if (_Hover) 
			{
				// Erase old _size
				g.FillRectangle(Brushes.White,
					new Rectangle(Location.X - 2,
					Location.Y - 2, _size, _size));

				using (Pen blackPen = new Pen(new SolidBrush(
					Color.FromArgb(175, Color.Black)),1))
				{

					// Place _grow-nucleus in center - just to get insurance that
					// even extreme _sizing would be smooth anyway
					int _l = _gsize / 2;
					// Grow the ellipse
					Point _pLocation = new Point(Location.X + _l, 
						Location.Y + _l);
				
					// Same three-layer bevel as the plain look but scaled by (_size - _gsize); at
					// size 18 with _gsize 10 the base ellipse is 6 pixels wide, drawn 5 pixels in
					// from Location.
					g.FillEllipse(new SolidBrush(RGBHSL.SetBrightness(_color, 
						RGBHSL.RGB_to_HSL(_color).L * 0.75)), _pLocation.X, 
						_pLocation.Y, (int)((_size - _gsize) * 0.85), 
						(int)((_size - _gsize) * 0.85));
					g.FillEllipse(new SolidBrush(_color), _pLocation.X +
						(int)((_size - _gsize) * 0.11), 
						_pLocation.Y + (int)((_size - _gsize) * 0.11),
						(int)((_size - _gsize) * 0.6), 
						(int)((_size - _gsize) * 0.6));
					g.FillEllipse(new SolidBrush(RGBHSL.SetBrightness 
						(_color, 0.9)), _pLocation.X + (int)
						((_size - _gsize) * 0.2), _pLocation.Y + 
						(int)((_size - _gsize) * 0.2), 
						(int)((_size - _gsize) * 0.16), 
						(int)((_size - _gsize) * 0.25));
					g.DrawEllipse(blackPen, 
						_pLocation.X, _pLocation.Y, 
						(int)((_size - _gsize) * 0.85), 
						(int)((_size - _gsize) * 0.85));

				}
				// Toggle the Hover Effect
				if (_grow) 
				{
					// The step is 15% of _size truncated, 2 at size 18, so once at 0 the shrink
					// climbs 2, 4 … 10, turns at 9 or more, then falls back to 0 and turns again.
					_gsize += (int)(_size * 0.15);
					if (_gsize >= (int)(_size * 0.5)) {_grow= false;}
				}
				else 
				{
					_gsize -= (int)(_size * 0.15);
					if (_gsize <= 0) {_grow= true;}
				}

				// Edge lines come after the pulse so the white erase square, which starts 2 pixels
				// up and left of Location like the lines, does not cover them.
				DrawBorders(Location, g);

				if (_score > 0) 
				{
					DrawScoreBubble(Location, g);
				}
			}

			//  For all other ellipses, there is a "blink"-hover effect
			else if (_Blink) 
			{
				using (Pen blackPen = new Pen(new SolidBrush(
					Color.FromArgb(175, Color.Black)),1))
				{

					g.FillEllipse(new SolidBrush(RGBHSL.SetBrightness(_color, 
						RGBHSL.RGB_to_HSL(_color).L * 0.75)), Location.X, 
						Location.Y, (int)(_size * 0.85), 
						(int)(_size * 0.85));
					g.FillEllipse(new SolidBrush(_color), Location.X + 
						(int)(_size * 0.11), Location.Y + 
						(int)(_size * 0.11), (int)
						(_size * 0.6), (int)(_size * 0.6));
					g.FillEllipse(new SolidBrush(RGBHSL.SetBrightness 
						(_color, 0.9)), Location.X + (int)
						(_size * 0.2), Location.Y + (int)(_size * 
						0.2), (int)(_size * 0.16), (int)
						(_size * 0.25));

					g.DrawEllipse(blackPen, Location.X, Location.Y,
						(int)(_size * 0.85), 
						(int)(_size * 0.85));

				}
				// Blinking bubbles also get edge lines, with their sides chosen by the Border
				// flags.
				DrawBorders(Location, g);
			}
		}

		// A special ScoreBubble, painted when we have completed a break. 
		private void DrawScoreBubble(Point Location, Graphics g) 
		{
			Brush scoreBrush = new SolidBrush(Color.Black) ;
			// Font height is 40% of the bubble size, so the digits scale with the board.
			Font scoreFont = new Font("Arial",_size * 0.4f);
			SizeF scoreSize = g.MeasureString(_score.ToString(), scoreFont);

			// The badge is a full-size pale circle placed one bubble size up and to the left of
			// Location, outside this bubble's own cell.
			g.FillEllipse(new SolidBrush(RGBHSL.SetBrightness(_color, 
				0.9)), Location.X - _size, Location.Y - _size, 
				_size, _size);
			g.DrawEllipse(new Pen(new SolidBrush(Color.FromArgb(175, 
				Color.Black)),1), Location.X - _size, Location.Y - 
				_size, _size, _size);
			
			// Centres the text in the badge: half the badge minus half the measured text, shifted
			// back by _size; _size / 2 is integer division, so at size 19 the centre offset is 9,
			// not 9.5.
			PointF scoreLoc = new PointF(Location.X + _size / 2 - 
				scoreSize.Width / 2 - _size,Location.Y + _size / 2 - 
				scoreSize.Height / 2 - _size);
			g.DrawString(_score.ToString(), scoreFont,
				scoreBrush, scoreLoc);

			
		}
		// Bubbles have borders, for doing "slide-effects"
		// We need to paint only borders on the sides that are not touching 
		// other bubbles
		// Painting all 4 borders would eliminate the tonal seperation
		private void DrawBorders(Point Location, Graphics g) 
		{
			// X draws the top edge, Y the left, Width the right and Height the bottom, each _size
			// long and offset 2 pixels up and left to line up with the hover erase square.
			if (_border.X == 1) 
			{
				g.DrawLine(Pens.Red, Location.X - 2, Location.Y - 2, 
					Location.X + _size - 2, Location.Y - 2);
			}

			if (_border.Y == 1) 
			{
				g.DrawLine(Pens.Red, Location.X - 2, Location.Y - 2, 
					Location.X - 2, Location.Y + _size - 2);
			} 
			if (_border.Width == 1) 
			{
				g.DrawLine(Pens.Red, Location.X + _size - 2, Location.Y - 2, 
					Location.X + _size - 2, Location.Y + _size - 2);
			}

			if (_border.Height == 1) 
			{
				g.DrawLine(Pens.Red, Location.X - 2, Location.Y + _size - 2, 
					Location.X + _size - 2, Location.Y + _size - 2);
			}
		}

	
	}
}

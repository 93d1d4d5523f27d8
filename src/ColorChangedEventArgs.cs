/*
 * Event data carrying one Color, set at construction and exposed read-only through the Color
 * property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
    public class ColorChangedEventArgs    : EventArgs
    {
        private Color color;

        public ColorChangedEventArgs(Color color)
        {
            this.color = color;
        }

        public Color Color
        {
            get
            {
                return color;
            }
        }
    }
}

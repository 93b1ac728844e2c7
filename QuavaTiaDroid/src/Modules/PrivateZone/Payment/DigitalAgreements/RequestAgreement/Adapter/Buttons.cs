/*
 * Holds the display data for one quota button in the request-agreement grid: its label text, a
 * background drawable resource id and a text style resource id. The activity builds a list of
 * these, and the adapter reads and changes them through the get/set pairs.
 */
using System;
 namespace QuavaTia.Droid.Modules.PrivateZone.Payment.DigitalAgreements.RequestAgreement.Adapter
{
    public class Buttons
    {
        private int id;
        private String text;
        private int background;
        private int style;
        public Buttons(string text, int background, int style)
        {
            this.text = text;
            this.background = background;
            this.style = style;
        }

        public String getText()
        {
            return text;
        }

        public void setText(String newText)
        {
            text = newText;
        }

        /// <summary>
        /// For an int, GetHashCode returns the value itself, so this returns id unchanged. id is
        /// not set anywhere in this class, so it keeps its default of 0.
        /// </summary>
        public int getId()
        {
            return id.GetHashCode();
        }

        public int getBackground()
        {
            return background;
        }

        public void setBackground(int newBackground)
        {
            background = newBackground;
        }

        public int getStyle()
        {
            return style;
        }

        public void setStyle(int newStyle)
        {
            style = newStyle;
        }
    }
}

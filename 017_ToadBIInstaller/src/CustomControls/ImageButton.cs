/*
 * Builds a button whose content is a horizontal panel holding a 16 by 16 image, a 4-unit gap and a
 * vertically centred text block. Image and Text read and write those two inner controls directly,
 * so they only show while that panel stays the button's content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CustomControls
{
    /// <summary>
    /// A button that shows an image in front of its text.
    /// </summary>
    public class ImageButton : Button
    {
        private readonly Image m_image = new Image();
        private readonly TextBlock m_text = new TextBlock();

        public ImageButton()
        {
            m_image.Width = 16;
            m_image.Height = 16;
            m_image.Margin = new Thickness(0, 0, 4, 0);
            m_text.VerticalAlignment = VerticalAlignment.Center;
            StackPanel panel = new StackPanel();
            panel.Orientation = Orientation.Horizontal;
            panel.Children.Add(m_image);
            panel.Children.Add(m_text);
            // The panel replaces any content set before, so the image and text are the button's
            // only content.
            this.Content = panel;
        }

        public ImageSource Image
        {
            get { return m_image.Source; }
            set { m_image.Source = value; }
        }

        public string Text
        {
            get { return m_text.Text; }
            set { m_text.Text = value; }
        }
    }
}

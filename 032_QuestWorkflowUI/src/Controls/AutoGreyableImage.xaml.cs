/*
 * Shows a greyscale copy of the picture while the control is disabled and restores the colour one
 * when it is enabled, through a change callback on the inherited IsEnabled property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Quest.WorkflowUI.Controls
{
	public class AutoGreyableImage : Image
	{
		static AutoGreyableImage()
		{
			// The override keeps true as the default and attaches the callback for this type only.
			IsEnabledProperty.OverrideMetadata(
				typeof(AutoGreyableImage),
				new FrameworkPropertyMetadata(true, OnAutoGreyScaleImageIsEnabledPropertyChanged));
		}

		private static void OnAutoGreyScaleImageIsEnabledPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
		{
			var ctrl = source as AutoGreyableImage;
			var isEnabled = Convert.ToBoolean(args.NewValue);

			if (ctrl != null)
			{
				if (!isEnabled)
				{
					var gsource = new BitmapImage(new Uri(ctrl.Source.ToString()));
					ctrl.Source = new FormatConvertedBitmap(gsource, PixelFormats.Gray32Float, null, 0);
					// Gray32Float has no alpha channel, so the original bitmap is reused as an
					// opacity mask to keep transparent areas clear.
					ctrl.OpacityMask = new ImageBrush(gsource);
				}
				else
				{
					ctrl.Source = ((FormatConvertedBitmap)ctrl.Source).Source;
					ctrl.OpacityMask = null;
				}
			}
		}
	}
}

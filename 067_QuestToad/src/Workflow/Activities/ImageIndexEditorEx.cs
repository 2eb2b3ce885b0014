/*
 * Lets a property grid edit an integer image index. The converter turns text into an index and
 * back, shows -1 as "(none)", and offers the indices of an ImageList as drop-down choices; the
 * editor paints a preview of the chosen image. Both classes find the ImageList the same way: first
 * through an "ImageList" property on the edited object, otherwise through the "ImageList" property
 * of the object held in its "Parent" property. When no list is found, the converter offers no
 * choices and the editor draws a cross.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using System.Collections;
using DevExpress.XtraEditors;

namespace Quest.Toad.Workflow.Activities
{
    /// <summary>
    /// The converter maps text to an int index and back, so the grid can list, parse and display
    /// the index values the editor paints.
    /// </summary>
    class ImageIndexConverterEx : ImageIndexConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            object retVal;
            if (value is string)
            {
                // "(none)" and the empty string both mean no image and map straight to -1.
                if (((string)value != "(none)") && ((string)value != ""))
                {
                    // Any parse failure, such as "abc" or a number too large for an int, is caught
                    // and also yields -1, so bad text never raises an error.
                    try
                    {
                        retVal = int.Parse((string)value);
                    }
                    catch
                    {
                        retVal = -1;
                    }
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                // Input that is not a string converts to null instead of throwing.
                return null;
            }
            return retVal;
        }

        /// <summary>
        /// Ignores destinationType and culture. A non-negative int becomes its digits (3 gives
        /// "3"), any negative int gives "(none)", and anything that is not an int gives null, so -1
        /// round-trips through ConvertFrom.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (value is int)
            {
                if ((int)value >= 0)
                {
                    return ((int)value).ToString();
                }
                else
                {
                    return "(none)";
                }
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Builds the choices as every index of the found ImageList followed by -1; with 3 images
        /// the list is 0, 1, 2, -1. Without an instance or a list, the collection is empty.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            ArrayList targetIndices = new ArrayList();
            ImageList imageList = null;
            if (context.Instance != null)
            {
                PropertyDescriptorCollection propsCol = TypeDescriptor.GetProperties(context.Instance);
                PropertyDescriptor imagePropDesc;
                if ((imagePropDesc = propsCol.Find("ImageList", false)) != null)
                {
                    // instance property (button)
                    imageList = (ImageList)imagePropDesc.GetValue(context.Instance);
                }
                else if ((imagePropDesc = propsCol.Find("Parent", false)) != null)
                {
                    // menu item - need to go to toolbar button
                    object parentObject = imagePropDesc.GetValue(context.Instance);
                    PropertyDescriptorCollection parentPropsCol = TypeDescriptor.GetProperties(parentObject);
                    PropertyDescriptor imageListDescriptor = parentPropsCol.Find("ImageList", false);
                    if (imageListDescriptor != null)
                    {
                        imageList = (ImageList)imageListDescriptor.GetValue(parentObject);
                    }
                }
                if (imageList != null)
                {
                    // create an array of indices
                    for (int i = 0; i < imageList.Images.Count; i++)
                    {
                        targetIndices.Add(i);
                    }
                    // add an entry for "(none)"
                    targetIndices.Add(-1);
                }
            }
            StandardValuesCollection collection = new StandardValuesCollection(targetIndices);
            return collection;
        }

        /// <summary>
        /// Choices are offered only while the grid edits an actual object, because the ImageList
        /// lookup needs an instance.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return context.Instance != null;
        }
    }


    /// <summary>
    /// Paints a thumbnail of the image at the property's index next to its value in the grid; the
    /// value itself is edited through the converter.
    /// </summary>
    class ImageIndexEditorEx : UITypeEditor
    {
        public ImageIndexEditorEx()
            : base()
        { }

        public override bool GetPaintValueSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// pe.Value is cast straight to int, so the property must hold a boxed int. A negative
        /// index skips the lookup entirely.
        /// </summary>
        public override void PaintValue(PaintValueEventArgs pe)
        {
            Image target = null;
            int index = (int)pe.Value;
            ImageList imageList = null;
            if (pe.Context.Instance != null && index >= 0)
            {
                PropertyDescriptorCollection propsCol = TypeDescriptor.GetProperties(pe.Context.Instance);
                PropertyDescriptor imagePropDesc;
                if ((imagePropDesc = propsCol.Find("ImageList", false)) != null)
                {
                    // instance property (button)
                    imageList = (ImageList)imagePropDesc.GetValue(pe.Context.Instance);
                }
                else if ((imagePropDesc = propsCol.Find("Parent", false)) != null)
                {
                    // menu item - need to go to toolbar button
                    object parentObject = imagePropDesc.GetValue(pe.Context.Instance);
                    PropertyDescriptorCollection parentPropsCol = TypeDescriptor.GetProperties(parentObject);
                    PropertyDescriptor imageListDescriptor = parentPropsCol.Find("ImageList", false);
                    if (imageListDescriptor != null)
                    {
                        imageList = (ImageList)imageListDescriptor.GetValue(parentObject);
                    }
                }
                // An index past the end of the list leaves target null, so it is drawn as
                // "(none)".
                if (imageList != null && imageList.Images.Count > index)
                {
                    target = imageList.Images[index];
                }
            }
            // The "(none)" mark is two diagonals, each inset by one pixel from the corners of the
            // bounds.
            if (target == null || index < 0)
            {
                // draw "(none)" icon
                pe.Graphics.DrawLine(Pens.Black, pe.Bounds.X + 1, pe.Bounds.Y + 1, pe.Bounds.Right - 1, pe.Bounds.Bottom - 1);
                pe.Graphics.DrawLine(Pens.Black, pe.Bounds.Right - 1, pe.Bounds.Y + 1, pe.Bounds.X + 1, pe.Bounds.Bottom - 1);
                return;
            }
            // Draws the image in a square at the top-left of the bounds, with a side equal to the
            // shorter edge. Bounds of 20 by 16 give a 16 by 16 square, which keeps the image from
            // being stretched unevenly.
            int side = Math.Min(pe.Bounds.Size.Width, pe.Bounds.Size.Height);
            Rectangle rect = new Rectangle(pe.Bounds.Location, new Size(side, side));
            pe.Graphics.DrawImage(target, rect);
        }
    }

}

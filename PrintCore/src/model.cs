/*
 * Holds a label print layout: page size, orientation, offset, image size and default font size,
 * plus a list of items that each carry a name, code, sale price and two dates. The defaults
 * describe a 60 by 60 landscape page with offset 0.09, and setModel_40 swaps them for a 40 by 30
 * portrait one.
 */
using System.Collections.Generic;
using System.Security.Cryptography;

namespace PrintCore
{
    public class PrintLabelModel
    {
        public string printname { get; set; }
        /// <summary>
        /// Overwrites only the layout values and leaves printname, items and others as they are, so
        /// any layout values set before this call are lost.
        /// </summary>
        public void setModel_40()
        {
            Landscape = false;
            Width = 40;
            Height = 30;
            Image_Width = 170;
            Image_Height = 55;
            DefaultSize = FontSize.Small;
            Offset = 0f;
        }

        public double Width { get; set; } = 60;
        public double Height { get; set; } = 60;
        public bool Landscape { get; set; } = true;
        public float Offset { get; set; } = 0.09f;
        public int Image_Width { get; set; } = 170;
        public int Image_Height { get; set; } = 60;
        public List<PrintLabelItem> items { get; set; } = new List<PrintLabelItem>();
        public FontSize DefaultSize { get; set; } = FontSize.Normal;
        public List<LabelItem> others { get; set; } = new List<LabelItem>();

    }

    /// <summary>
    /// Every field is a plain string, so prices and dates are kept as given, with no parsing here.
    /// </summary>
    public class PrintLabelItem
    {
        public string name { get; set; }
        public string code { get; set; }
        /// <summary>
        /// 售价
        /// </summary>
        public string sale_price { get; set; }
        public string commodityDate { get; set; }

        public string commodityEndDate { get; set; }
    }

    public enum FontSize
    {
        Small,
        Normal
    }

    public class LabelItem
    {
    }
}

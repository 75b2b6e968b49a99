/*
 * Holds labelled points for an axis. AxisPoint pairs a pixel coordinate with brush data and text,
 * and AxisPoints keeps these points in a list in insertion order.
 */
using System.Collections.Generic;

using System.Drawing;
using System.Drawing.Imaging;
using DexiUtils;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DexiLibrary
{
    //***** AxisPoint *****/

    public class AxisPoint
    {
        private Point fCoord;

        public Point Coord
        {
            get { return fCoord; }
            set { fCoord = value; }
        }

        private BrushData fBrush;

        public BrushData Brush
        {
            get { return fBrush; }
            set { fBrush = value; }
        } //Brush

        private string fText;

        public string Text
        {
            get { return fText; }
            set { fText = value; }
        }
        //* constructors *
        public AxisPoint(Point aCoord, BrushData aBrushData, string aText = "")
        {
            fCoord = aCoord; fBrush = aBrushData; fText = aText;
        }

    }//AxisPoint

    //***** AxisPoints *****/

    public class AxisPoints
    {
        /// <summary>
        /// Created in the constructor, so AddPoint works at once.
        /// </summary>
        private List<AxisPoint> fPoints;

        public void AddPoint(AxisPoint aPoint)
        {
            fPoints.Add(aPoint);
        }

        /// <summary>
        /// Builds an AxisPoint from the parts and appends it; the text defaults to empty.
        /// </summary>
        public void AddPoint(Point aCoord, BrushData aBrushData, string aText = "")
        {
            AxisPoint ap = new AxisPoint(aCoord, aBrushData, aText);
            fPoints.Add(ap);
        }

        public int Count
        {
            get { return fPoints.Count; }
        }

        /// <summary>
        /// Returns the live list, so changes made through it show in Count and in later AddPoint
        /// calls.
        /// </summary>
        public List<AxisPoint> Points
        {
            get { return fPoints; }
        }

        public AxisPoints()
        {
            fPoints = new List<AxisPoint>();
        }
    }//AxisPoints
}//namespace

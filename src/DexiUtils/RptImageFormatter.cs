/*
 * Renders a formatted report into one image per page, either as an EMF+ metafile recorded into a
 * memory stream or as a bitmap, and offers the pages for saving, conversion and printing. Format
 * runs the base class's box building, formatting and pagination, and the measuring overrides here
 * give boxes their pixel sizes from the current Graphics and the font on top of a stack. Render
 * then walks each page's box tree: it prepares a fresh image, draws every box recursively and
 * captures the result as an RptImagePage. Font bundles, line heights and open liner rectangles
 * live on stacks that BeginBox and EndBox push and pop in pairs, so each Begin call must be
 * matched by its End.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;

using System.IO;

namespace DexiUtils
{

public class RptImageFormatter : RptFormatter
	{ // RptImageFormatter
	/// <summary>
	/// Flags for TextRenderer-style output: ampersands are drawn literally, the Graphics translate
	/// transform is kept, and no padding is added.
	/// </summary>
	protected const TextFormatFlags NormalTextFormatFlags =
		TextFormatFlags.NoPrefix | TextFormatFlags.PreserveGraphicsTranslateTransform |
		TextFormatFlags.NoPadding;

	/// <summary>
	/// Read by PrepareImage for each page; the constructor turns it on.
	/// </summary>
	private bool fUseMetafile;
	private RptDimensions fPageDimensions;
	private RptBorders fBorders;
	/// <summary>
	/// Pixels per inch for each direction, which DimensionToLength uses to convert physical units.
	/// </summary>
	private FmtLengths fDeviceDpi;
	/// <summary>
	/// Pen width in pixels for liner rules; together with fLinerGap it sets the spacing between
	/// rules, so a liner of N lines adds N * (width + gap) pixels of height.
	/// </summary>
	private int fLinerWidth;
	private int fLinerGap;
	private Font fDefaultFont;
	private RptFontMaker fFontMaker;
	private RptBrushMaker fBrushMaker;
	/// <summary>
	/// Colors for debug outlines of each box; null means that outline is not drawn.
	/// </summary>
	private Color? fInnerRectColor;
	private Color? fOuterRectColor;

	/// <summary>
	/// The top bundle supplies the current base font and its tagged variants; a bundle is disposed
	/// when it is popped.
	/// </summary>
	private Stack<RptFontBundle> fFontStack;
	/// <summary>
	/// The top entry is CurrentLineHeight, which Line units in DimensionToLength and liner heights
	/// in MeasureBox rely on.
	/// </summary>
	private Stack<int> fLineHeightStack;
	/// <summary>
	/// Rectangles of the RptBeginLiner boxes that are open; rendering an RptEndLiner draws its
	/// rules from the top entry.
	/// </summary>
	private Stack<FmtRectangle> fLiners;
	/// <summary>
	/// Last rendered tree box that is a parent; the next tree row starts its vertical connectors at
	/// this box's bottom. It is cleared for sections, empty tree texts and each new page.
	/// </summary>
	private FmtBox fPrevTree;
	private List<RptImagePage> fImagePages;
	/// <summary>
	/// Per-page drawing state that PrepareImage creates and CaptureImagePage releases; while the
	/// Graphics is null, MeasureText reports zero size.
	/// </summary>
	private Graphics ffCurrentGraphics;
	private Image ffCurrentImage;
	private Bitmap ffCurrentBitmap;
	private Metafile ffCurrentMetafile;
	private MemoryStream ffCurrentImageStream;

	protected static FmtLengths GetDpi()
		{ // GetDpi
		// A Graphics for the zero window handle reports the screen DPI, which the constructor uses
		// when no device DPI is passed.
		using (Graphics lGraphics = Graphics.FromHwndInternal(IntPtr.Zero)) 
			{
			return new FmtLengths(lGraphics.DpiX, lGraphics.DpiY);
			} // using
		} // GetDpi

	protected static Rectangle WinRect(FmtRectangle aRect)
		{ // WinRect
		// A null rectangle maps to an empty Rectangle at the origin.
		return aRect == null ? default : new Rectangle(aRect.Left, aRect.Top, aRect.Width, aRect.Height);
		} // WinRect

	/// <summary>
	/// Converts a report dimension to pixels, passed through Utils.RoundUp and clamped at zero. A
	/// null dimension or the Measure unit gives -1. For example, 10 mm at 96 dpi is 96 / 25.4 * 10
	/// = 37.8 before rounding, and 12 pt is 96 / 72.27 * 12 = 15.9. NumChar and Em ignore Distance
	/// and give the size of one "9" or "M" in the current font, and an unlisted unit counts as
	/// pixels.
	/// </summary>
	protected override int DimensionToLength(RptDimension aDimension, RptDirection aDir)
		{ // DimensionToLength
		int OfDpi = fDeviceDpi[aDir];
		return (aDimension == null || aDimension.Unit == RptUnit.Measure) ? -1 : Math.Max(0, 
			Utils.RoundUp(aDimension.Unit switch 
				{
				RptUnit.Pixel		=> aDimension.Distance,
				RptUnit.Line		=> CurrentLineHeight * aDimension.Distance,
				RptUnit.MM			=> OfDpi / 25.4 * aDimension.Distance,
				RptUnit.Inch		=> OfDpi * aDimension.Distance,
				RptUnit.Pt			=> OfDpi / 72.27 * aDimension.Distance, // typographical points (1/72.27 inch)
				RptUnit.NumChar		=> MeasureText("9")[aDir],
				RptUnit.Em			=> MeasureText("M")[aDir],
				_					=> aDimension.Distance
				}
			));
		} // DimensionToLength

	protected override void ClearContext()
		{ // ClearContext
		base.ClearContext();
		// Fresh stacks mean a new pass starts with no open liners, fonts, line heights or tree
		// parent.
		fLiners = new Stack<FmtRectangle>();
		fFontStack = new Stack<RptFontBundle>();
		fLineHeightStack = new Stack<int>();
		fPrevTree = null;
		} // ClearContext

	protected override void UpdateContext()
		{ // UpdateContext
		base.UpdateContext();
		} // UpdateContext

	/// <summary>
	/// Builds a font from the style flags, with its size as SizeFactor times the default font size
	/// (1.5 × 8.25 pt gives 12.375 pt) and the default family when no font name is set, and pushes
	/// it; EndFormatSettings pops it.
	/// </summary>
	protected virtual void BeginFormatSettings(RptFormatSettings aSettings)
		{ // BeginFormatSettings
		FontStyle lFontStyle = FontStyle.Regular;
		if (aSettings.Bold) lFontStyle |= FontStyle.Bold;
		if (aSettings.Italic) lFontStyle |= FontStyle.Italic;
		if (aSettings.Underlined) lFontStyle |= FontStyle.Underline;
		double lFontSize = aSettings.SizeFactor * fDefaultFont.Size;
		FontFamily fontFamily = !String.IsNullOrEmpty(aSettings.FontName) ? new FontFamily(aSettings.FontName) : fDefaultFont.FontFamily;
		Font lFont = new Font(fontFamily, (float)lFontSize, lFontStyle);
		PushFormat(lFont);
		} // BeginFormatSettings

	protected virtual void EndFormatSettings()
		{ // EndFormatSettings
		PopFormat();
		} // EndFormatSettings

	protected override void BeginBox(FmtBox aBox)
		{ // BeginBox
		if (aBox.Element is RptLine) {
			// The pushed height is only a placeholder: MeasureBox sets CurrentLineHeight, which
			// replaces the top entry, so the measured height stays scoped to this line and the pop
			// in EndBox restores the enclosing height.
			fLineHeightStack.Push(aBox.Height);
			MeasureBox(aBox);
			}
		// An RptBeginFormat pushes a font that stays active until a later RptEndFormat box pops
		// it, while RptFormattedText pushes and pops around its own box.
		if (aBox.Element is RptBeginFormat) {
			BeginFormatSettings((aBox.Element as RptBeginFormat).Format);
			} // if
		if (aBox.Element is RptFormattedText) {
			BeginFormatSettings((aBox.Element as RptFormattedText).Format);
			} // if
		base.BeginBox(aBox);
		if (aBox.Element is RptBeginLiner) {
			fLiners.Push(aBox.Rectangle);
			}
		if (aBox.Element is RptTree) {
			// A monospace font gives every tree character the same width, which MeasureTree and
			// RenderTree assume when they split the box into equal cells.
			PushFormat(new Font(FontFamily.GenericMonospace, CurrentFont().Size));
			}
		} // BeginBox

	protected override void EndBox(FmtBox aBox)
		{ // EndBox
		// Mirrors BeginBox so each push there has its pop here.
		if (aBox.Element is RptLine) {
			fLineHeightStack.Pop();
			}
		if (aBox.Element is RptEndFormat) {
			EndFormatSettings();
			} // if
		if (aBox.Element is RptFormattedText) {
			EndFormatSettings();
			} // if
		base.EndBox(aBox);
		// The count check keeps an RptEndLiner with no open liner from throwing.
		if ((aBox.Element is RptEndLiner) && (fLiners.Count > 0)) {
			fLiners.Pop();
			}
		if (aBox.Element is RptTree) {
			PopFormat();
			}
		} // EndBox

	protected int InitLineHeight(RptLine aLine)
		{ // InitLineHeight
		// aLine.Height is a factor of the text height; "Wg" covers both ascenders and descenders.
		// With Height 1.5 and a measured height of 15, the result is RoundUp(22.5).
		FmtLengths lLengths = MeasureText("Wg"); // to get full height for any font
		int lCurrentLineHeight = Utils.RoundUp(aLine.Height * lLengths.Vertical);
		return lCurrentLineHeight;
		} // InitLineHeight

	protected override FmtLengths MeasureText(string aText)
		{ // MeasureText
		// Returns a zero size when there is no text, no page Graphics or no pushed font.
		return !String.IsNullOrEmpty(aText) && ffCurrentGraphics != null && fFontStack.Count > 0 ? MeasureString(aText, CurrentFont()) : new FmtLengths(0, 0);
		} // MeasureText

	protected FmtLengths MeasureString(string aText, Font aFont)
		{ // MeasureString
		// Typographic measuring leaves out GDI+'s padding; trailing blanks are counted, since
		// word breaks are blank texts of their own.
		using (var lFormat = new StringFormat(StringFormat.GenericTypographic))
			{
			// Typographic measuring leaves out GDI+ padding, and trailing blanks are counted
			// because word breaks are blank texts of their own.
			lFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
			SizeF lSize = ffCurrentGraphics.MeasureString(aText, aFont, PointF.Empty, lFormat);
			return new FmtLengths(Utils.RoundUp(lSize.Width), Utils.RoundUp(lSize.Height));
			} // using
		} // MeasureString

	protected FmtLengths MeasureImage(RptImage aRptImage)
		{ // MeasureImage
		var lImage = (WinImage)aRptImage.Image;
		// Auto-scaling writes a new Scaled factor into the element, fitted to the page width
		// between borders; sizes are then truncated, so an 800-pixel width at 0.5 becomes 400.
		if (aRptImage.AutoScale) {
			aRptImage.Scaled = lImage.AutoScaleToWidth(GetFreeWidth());
			} // if
		int ScaledLength(int aLength) => (int)(aLength * aRptImage.Scaled);
		return new FmtLengths(ScaledLength(lImage.Width), ScaledLength(lImage.Height));
		} // MeasureImage

	protected virtual void MeasureTree(FmtBox aBox)
		{ // MeasureTree
		var lTree = aBox.Element as RptTree;
		string lText = lTree.Text;
		// With the Lines pattern, the width is TreeIndent cells of "X" width for each character:
		// with TreeIndent 2, text "|+" and an 8-pixel X, the width is 32. With other patterns the
		// text size from MeasureBox stays.
		if (Report.TreePattern == RptTreePattern.Lines) {
			aBox.IntLengths.Horizontal = TreeIndent * lText.Length * MeasureString("X", CurrentFont()).Horizontal;
			aBox.IntLengths.Vertical = MeasureString("|", CurrentFont()).Vertical;
			}
		} // MeasureTree

	protected FmtLengths MeasureComposite(CompositeString aStr) 
		{ // MeasureComposite
		var ret = new FmtLengths(0, 0);
		// Each part is measured in the font its tag selects from the top bundle; widths add and
		// heights take the maximum, so parts of 20×14 and 30×16 give 50×16.
		for (int i = 0; i <= aStr.Count - 1; i++) {
			string lText =  aStr[i].Str;
			int tag = aStr[i].Tag;
			Font lFont = fFontStack.Peek()[tag];
			FmtLengths lLengths = MeasureString(lText, lFont);
			ret.Horizontal += lLengths.Horizontal;
			ret.Vertical = Math.Max(ret.Vertical, lLengths.Vertical);
			} // for
		return ret;
		} // MeasureComposite

	protected override void MeasureBox(FmtBox aBox)
		{ // MeasureBox
		// The text size is the default, and the element-specific measurements below replace it.
		aBox.IntLengths = MeasureText(aBox);
		if (aBox.Element is RptImage) {
			aBox.IntLengths = MeasureImage((aBox.Element as RptImage));
			} // if
		if (aBox.Element is RptTree) {
			MeasureTree(aBox);
			} // if
		if (aBox.Element is RptComposite) {
			aBox.IntLengths = MeasureComposite((aBox.Element as RptComposite).Composite);
			} // if
		if (aBox.Element is RptLine) {
			int lCurrentLineHeight = aBox.IntLengths.Vertical;
			if (lCurrentLineHeight == 0) {
				// if line is empty, we cannot refer to element text height
				lCurrentLineHeight = InitLineHeight(aBox.Element as RptLine);
				}
			aBox.IntLengths.Vertical = lCurrentLineHeight;
			// Replaces the placeholder that BeginBox pushed for this line.
			CurrentLineHeight = lCurrentLineHeight;
			} // if
		if (aBox.Element is RptBeginLiner) {
			// Liner boxes grow by their rule count times (gap + width): 2 lines with gap 1 and
			// width 1 on a 16-pixel line give 20.
			int lCurrentLineHeight = CurrentLineHeight + (aBox.Element as RptBeginLiner).Lines * (fLinerGap + fLinerWidth);
			aBox.IntLengths.Vertical = Math.Max(0, lCurrentLineHeight);
			} // if
		// An end liner uses the rule count of its begin liner; without one it keeps its text size.
		if (aBox.Element is RptEndLiner && (aBox.Element as RptEndLiner).BeginLiner != null) {
			int lCurrentLineHeight = CurrentLineHeight + (aBox.Element as RptEndLiner).BeginLiner.Lines * (fLinerGap + fLinerWidth);
			aBox.IntLengths.Vertical = Math.Max(0, lCurrentLineHeight);
			} // if
		} // MeasureBox

	protected virtual void PushFormat(Font aBaseFont)
		{ // PushFormat
		// The bundle derives the tagged fonts from the base font through FontMaker.
		var lBundle = new RptFontBundle(aBaseFont, fFontMaker);
		fFontStack.Push(lBundle);
		} // PushFormat

	protected virtual void PopFormat()
		{ // PopFormat
		// The bundle is disposed before it is popped, so fonts taken from CurrentFont must not be
		// used after the matching pop.
		fFontStack.Peek().Dispose();
		fFontStack.Pop();
		} // PopFormat

	protected void PrepareImage()
		{ // PrepareImage
		ffCurrentImageStream = !fUseMetafile ? null : new MemoryStream();
		// Metafile pages are recorded into a memory stream against the screen DC, with a frame in
		// pixels equal to PageLengths and EMF+ records only; bitmap pages are page-sized bitmaps.
		if (fUseMetafile) {
			ffCurrentImageStream = new MemoryStream();
			using (Graphics lGraphics = Graphics.FromHwndInternal(IntPtr.Zero))
				{ // prepare metafile
				IntPtr lHDC = lGraphics.GetHdc();
				var lFrame = new RectangleF(0, 0, PageLengths.Horizontal, PageLengths.Vertical); // in pixels
				ffCurrentMetafile = new Metafile((System.IO.Stream)ffCurrentImageStream, lHDC, lFrame, MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
				lGraphics.ReleaseHdc();
				MetafileHeader lMetafileHeader = ffCurrentMetafile.GetMetafileHeader();
				lGraphics.ScaleTransform(lMetafileHeader.DpiX / lGraphics.DpiX, lMetafileHeader.DpiY / lGraphics.DpiY);
				lGraphics.PageUnit = GraphicsUnit.Pixel;
				lGraphics.SetClip(lFrame);
				} // using
			ffCurrentImage = ffCurrentMetafile;
			}
		else {
			ffCurrentImageStream = null;
			ffCurrentBitmap = new Bitmap(PageLengths.Horizontal, PageLengths.Vertical);
			ffCurrentImage = ffCurrentBitmap;
			} // if
		// create graphics for current image
		ffCurrentGraphics = Graphics.FromImage(ffCurrentImage);
		ffCurrentGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
		ffCurrentGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
		ffCurrentGraphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
		ffCurrentGraphics.Clear(Color.White);
		} // PrepareImage

	protected RptImagePage CaptureImagePage()
		{ // CaptureImagePage
		// Disposing the Graphics ends the metafile recording, so the stream holds the complete
		// metafile before its bytes are read.
		ffCurrentGraphics.Dispose();
		ffCurrentGraphics = null;
		var lPage = new RptImagePage();
		if (ffCurrentMetafile != null) {
			// Metafile pages store the recorded bytes, and bitmap pages are handed the Bitmap
			// object.
			lPage.SetImage(ffCurrentImageStream.ToArray(), true);
		} else {
			lPage.SetImage(ffCurrentBitmap);
			}
		// Clearing the fields leaves no page open until the next PrepareImage.
		ffCurrentMetafile = null;
		ffCurrentBitmap = null;
		ffCurrentImage.Dispose();
		if (ffCurrentImageStream != null) {
			ffCurrentImageStream.Dispose();
			ffCurrentImageStream = null;
			}
		return lPage;
		} // CaptureImagePage

	// implementations

	protected override void BeginFormat()
		{ // BeginFormat
		// Formatting needs a base font, a page Graphics for MeasureText and a base line height;
		// EndFormat pops the font and line height in reverse order.
		base.BeginFormat();
		PushFormat(new Font(fDefaultFont, FontStyle.Regular));
		PrepareImage();
		fLineHeightStack.Push(InitLineHeight(new RptLine()));
		} // BeginFormat

	protected override void EndFormat()
		{ // EndFormat
		base.EndFormat();
		fLineHeightStack.Pop();
		PopFormat();
		} // EndFormat

	protected override int GetFreeWidth()
		{ // GetFreeWidth
		// Page width minus the left and right borders: an 800-pixel page with 40-pixel borders
		// leaves 720.
		int width = DimensionToLength(fBorders.Left, RptDirection.Horizontal) +
			DimensionToLength(fBorders.Right, RptDirection.Horizontal);
		return PageLengths.Horizontal - width;
		} // GetFreeWidth

	protected override int GetFreeHeight()
		{ // GetFreeHeight
		// Page height minus the top and bottom borders.
		int height = DimensionToLength(fBorders.Top, RptDirection.Vertical) +
			DimensionToLength(fBorders.Bottom, RptDirection.Vertical);
		return PageLengths.Vertical - height;
		} // GetFreeHeight

	protected override void BeginPaginate()
		{ // BeginPaginate
		// Pagination gets the same base font, line height and Graphics as formatting, so boxes
		// measure the same in both passes.
		base.BeginPaginate();
		PushFormat(new Font(fDefaultFont, FontStyle.Regular));
		fLineHeightStack.Push(InitLineHeight(new RptLine()));
		PrepareImage();
		} // BeginPaginate

	protected override void EndPaginate()
		{ // EndPaginate
		// Pops in the reverse order of BeginPaginate before the base class ends.
		fLineHeightStack.Pop();
		PopFormat();
		base.EndPaginate();
		} // EndPaginate

	// auxiliary render methods

	protected void RenderTree(FmtBox aBox)
		{ // RenderTree
		string lText = (aBox.Element as RptTree).Text;
		FmtRectangle lRect = aBox.Rectangle;
		// An empty tree text ends the chain of connectors, so the next row starts from its own
		// top.
		if (String.IsNullOrEmpty(lText)) {
			fPrevTree = null;
			return;
			}
		if (Report.TreePattern != RptTreePattern.Lines) {
			RenderText(DisplayedText(aBox), lRect);
		} else {
			// Each character gets an equal cell, and the connector runs through the middle of the
			// first indent: a 60-pixel box with "|+" and TreeIndent 2 gives 30-pixel cells, a
			// 15-pixel indent and a connector 7 pixels in. A pen width of 0 draws one-pixel lines.
			int lCellWidth = lRect.Width / lText.Length;
			int lIndentWidth = lCellWidth / TreeIndent;
			int lStep = lRect.Left;
			int lCenterLine = (lRect.Top + lRect.Bottom) / 2;
			var lPen = new Pen(Brushes.Black, 0);
			try {
				foreach (char lChar in lText) {
					int lIndentLine = lStep + lIndentWidth / 2;
					// The vertical connector starts at the previous parent row's bottom, so it
					// joins that row without a gap.
					int lUpperLine = fPrevTree == null ? lRect.Top - 1 : fPrevTree.Bottom - 1;
					// '-' draws a horizontal line through the whole cell, '.' leaves it blank, and
					// any other character draws the connector down to the center line.
					if (lChar == '-') {
						ffCurrentGraphics.DrawLine(lPen, lStep, lCenterLine, lStep + lCellWidth, lCenterLine);
						}
					else if (lChar != '.') {
						ffCurrentGraphics.DrawLine(lPen, lIndentLine, lUpperLine, lIndentLine, lCenterLine);
						if (lChar == '|' || lChar == '*') {									
							// extract continuing vertical bar
							ffCurrentGraphics.DrawLine(lPen, lIndentLine, lCenterLine, lIndentLine, lRect.Bottom + 1);
							}
						if (lChar == '*' || lChar == '+') {
							// draw horizontal bar to children, if necessary
							ffCurrentGraphics.DrawLine(lPen, lIndentLine, lCenterLine, lStep + lCellWidth, lCenterLine);
							}
						} // if
					lStep += lCellWidth;
					} // for for each
			} finally {
				lPen?.Dispose();
				}
			} // if
		} // RenderTree

	protected void RenderText(string aText, FmtRectangle aRect)
		{ // RenderText
		// The text is anchored at the left edge, halfway down the rectangle.
		var lPos = new PointF(aRect.Left, aRect.Top + aRect.Height / 2.0f);
		// StringFormat.GenericTypographic returns a new object on each access, so this local copy
		// is disposed after drawing.
		StringFormat lStringFormat = StringFormat.GenericTypographic; // to avoid leading space
		try {
			ffCurrentGraphics.DrawString(aText, CurrentFont(), Brushes.Black, lPos, lStringFormat);
		} finally {
			lStringFormat?.Dispose();
			}
		} // RenderText
	
	/// <summary>
	/// Draws with an explicit font and brush; the caller owns the brush.
	/// </summary>
	protected void RenderText(string aText, FmtRectangle aRect, Font aFont, Brush aBrush)
		{ // RenderText
		var lPos = new PointF(aRect.Left, aRect.Top + aRect.Height / 2f);
		StringFormat lStringFormat = StringFormat.GenericTypographic; // to avoid leading space
		try {
			ffCurrentGraphics.DrawString(aText, aFont, aBrush, lPos, lStringFormat);
		} finally {
			lStringFormat?.Dispose();
			}
		} // RenderText
	
	protected void RenderImage(WinImage aImage, FmtRectangle aRect)
		{ // RenderImage
		// The image is stretched to the box rectangle.
		ffCurrentGraphics.DrawImage(aImage.Image, WinRect(aRect));
		} // RenderImage
	
	protected void RenderLines(FmtRectangle aBegin, FmtRectangle aEnd, int aLines)
		{ // RenderLines
		// Rules start at the lower of the two bottoms and go up by width + gap each time: bottoms
		// 100 and 120 with three lines of width 1 and gap 1 give y = 120, 118, 116. A count of
		// zero or less draws nothing.
		int y1 = aBegin.Bottom;
		int y2 = aEnd.Bottom;
		int y = Math.Max(y1, y2);
		int d = fLinerWidth + fLinerGap;
		var pen = new Pen(Color.Black, fLinerWidth);
		try {
			for (int k = 1; k <= aLines; k++) {
				ffCurrentGraphics.DrawLine(pen, aBegin.Left, y, aEnd.Right, y);
				y -= d;
				}
		} finally {
			pen?.Dispose();
			}
		} // RenderLines
	
	protected void RenderComposite(FmtBox aBox) 
		{ // RenderComposite
		// The rectangle is copied so that advancing Left for each part does not move the box
		// itself.
		FmtRectangle r = aBox.Rectangle.Copy();
		CompositeString str = (aBox.Element as RptComposite).Composite;
		for (int i = 0; i <= str.Count - 1; i++) {
			string lText =  str[i].Str;
			int tag = str[i].Tag;
			Font lFont = fFontStack.Peek()[tag];
			// Each part's brush comes from BrushMaker, or black when none is set, and is disposed
			// after drawing, so BrushMaker must return a brush the caller may dispose.
			Brush lBrush = BrushMaker == null ? new SolidBrush(Color.Black) : BrushMaker(tag);
			FmtLengths lLengths = MeasureString(lText, lFont);
			RenderText(lText, r, lFont, lBrush);
			r.Left += lLengths.Horizontal;
			lBrush.Dispose();
			} // for
		} // RenderComposite

	protected void RenderRectangles(FmtBox aBox)
		{ // RenderRectangles
		if (fInnerRectColor != null) {
			// The inner rectangle is relative to the box, so it is shifted by the box's position
			// before drawing.
			var ir = aBox.IntRectangle.Copy();
			ir.Left += aBox.Rectangle.Left;
			ir.Top += aBox.Rectangle.Top;
			DrawRectangle(ir, fInnerRectColor.Value);
			}
		if (fOuterRectColor != null) {
			DrawRectangle(aBox.Rectangle, fOuterRectColor.Value);
			}
		} // RenderRectangles

	private void DrawRectangle(FmtRectangle aRect, Color aColor)
		{ // DrawRectangle
		using (var lPen = new Pen(aColor, 1))
			{
			ffCurrentGraphics.DrawRectangle(lPen, WinRect(aRect));
			} // using
		} // DrawRectangle

	protected virtual void RenderBox(FmtBox aBox)
		{ // RenderBox
		// The try/finally keeps the font, line and liner stacks balanced even when drawing throws;
		// children are drawn inside this box's Begin/End, so they inherit its font and liners.
		BeginBox(aBox);
		try {
			RenderRectangles(aBox);
			RptElement lElement = aBox.Element;
			FmtRectangle lRect = aBox.Rectangle;
			if (lElement is RptImage) {
				RenderImage((aBox.Element as RptImage).Image as WinImage, lRect);
				}
			else if (lElement is RptComposite) {
				RenderComposite(aBox);
				}
			else if (lElement is RptEndLiner) {
				if (fLiners.Count > 0) {
					RenderLines(fLiners.Peek(), lRect, (aBox.Element as RptEndLiner).BeginLiner.Lines);
					} // if
				}
			else if (lElement is RptSection) {
				fPrevTree = null;
				}
			else if (lElement is RptGroup) {
				}
			else if (lElement is RptTree) {
				RenderTree(aBox);
				// Only parent tree rows are kept, so the rows below them connect to them.
				fPrevTree = (aBox.Element as RptTree).IsParent ? aBox : null;
				}
			else {
				string lText = DisplayedText(aBox);
				RenderText(lText, lRect);
				} // if
			for (int i = 0; i <= aBox.Count - 1; i++) {
				RenderBox(aBox[i]);
				} // for
		} finally {
			EndBox(aBox);
			} // try
		} // RenderBox

	protected int GetCurrentLineHeight()
		{ // GetCurrentLineHeight
		// Gives 0 when no line height has been pushed.
		return fLineHeightStack.Count == 0 ? 0 : Utils.RoundUp(fLineHeightStack.Peek());
		} // GetCurrentLineHeight
	
	protected void SetCurrentLineHeight(int aLength) 
		{ // SetCurrentLineHeight
		// Replaces the top entry instead of adding one, so the stack depth stays the same; an
		// empty stack gets its first entry.
		if (fLineHeightStack.Count > 0) fLineHeightStack.Pop();
		fLineHeightStack.Push(aLength);
		} // SetCurrentLineHeight

	// access methods

	protected Font CurrentFont()
		{ // CurrentFont
		// Falls back to the default font while no bundle has been pushed.
		return (fFontStack != null) && (fFontStack.Count > 0) ? fFontStack.Peek().BaseFont : fDefaultFont;
		} // CurrentFont
	
	protected Font CurrentFont(int aTag)
		{ // CurrentFont
		return (fFontStack != null) && (fFontStack.Count > 0) ? fFontStack.Peek()[aTag] : fDefaultFont;
		} // CurrentFont

	// properties

	public bool UseMetafile
		{ // UseMetafile
		// Read again in each PrepareImage call, so a change affects the pages rendered after it.
		get { return fUseMetafile; }
		set { fUseMetafile = value; }
		} // UseMetafile

	public int LinerWidth
		{ // LinerWidth
		get { return fLinerWidth; }
		set { fLinerWidth = value; }
		} // LinerWidth

	public int LinerGap
		{ // LinerGap
		get { return fLinerGap; }
		set { fLinerGap = value; }
		} // LinerGap
	public Font DefaultFont
		{ // DefaultFont
		get { return fDefaultFont; }
		set { fDefaultFont = value; }
		} // DefaultFont
	public Color? DrawInnerRectangles
		{ // DrawInnerRectangles
		get { return fInnerRectColor; }
		set { fInnerRectColor = value; }
		} // DrawInnerRectangles
	public Color? DrawOuterRectangles
		{ // DrawOuterRectangles
		get { return fOuterRectColor; }
		set { fOuterRectColor = value; }
		} // DrawOuterRectangles
	public RptFontMaker FontMaker
		{ // FontMaker
		get { return fFontMaker; }
		set { fFontMaker = value; }
		} // FontMaker
	public RptBrushMaker BrushMaker
		{ // BrushMaker
		get { return fBrushMaker; }
		set { fBrushMaker = value; }
		} // BrushMaker
	public List<RptImagePage> ImagePages
		{ // ImagePages
		// Replaced by a new list on each Render; null before the first one.
		get { return fImagePages; }
		} // ImagePages

	[System.Runtime.CompilerServices.IndexerName("ImagePage")]
	public RptImagePage this[int aIdx]
		{ // this[]
		// Indexes past the end give null; a negative index reaches the list and throws
		// ArgumentOutOfRangeException.
		get { return aIdx >= ImagePageCount ? null : fImagePages[aIdx]; }
		} // this[]

	public int ImagePageCount
		{ // ImagePageCount
		get { return fImagePages != null ? fImagePages.Count : 0; }
		} // ImagePageCount

	protected int CurrentLineHeight
		{ // CurrentLineHeight
		get { return GetCurrentLineHeight(); } 
		set { SetCurrentLineHeight(value); } 
		} // CurrentLineHeight

	// lifecycle

	public RptImageFormatter(RptReport aReport, FmtLengths aPageOffset, FmtLengths aPageLengths, FmtLengths aDeviceDpi = null, Font aFont = null)
		: base(aReport, aPageOffset, aPageLengths)
		{ // RptImageFormatter
		// Defaults: metafile pages, one-pixel liners and gaps, the system default font and screen
		// DPI. The page offset becomes the left and top borders in pixels, and the right and
		// bottom borders are zero.
		if (aReport == null) throw new System.ArgumentNullException(nameof(aReport));
		fUseMetafile     = true;
		fLinerWidth = 1;
		fLinerGap = 1;
		fDefaultFont     = aFont ?? System.Drawing.SystemFonts.DefaultFont;
		fDeviceDpi       = aDeviceDpi ?? GetDpi();
		fBorders = new RptBorders(new RptDimension(aPageOffset.Horizontal, RptUnit.Pixel), RptDimension.Zero,
			new RptDimension(aPageOffset.Vertical, RptUnit.Pixel), RptDimension.Zero);
		fPageDimensions  = new RptDimensions(new RptDimension(aPageLengths.Horizontal, RptUnit.Pixel),
			new RptDimension(aPageLengths.Vertical, RptUnit.Pixel));
		} // RptImageFormatter

	/// <summary>
	/// The page and borders are given in any units; they are turned into pixels at the device
	/// DPI, which is known only once the other constructor has run.
	/// </summary>
	public RptImageFormatter(RptReport aReport, RptDimensions aPageDimensions, RptBorders aBorders, FmtLengths aDeviceDpi = null, Font aFont = null)
		: this(aReport, new FmtLengths(0, 0), new FmtLengths(0, 0), aDeviceDpi, aFont)
		{ // RptImageFormatter
		fPageDimensions = aPageDimensions;
		fBorders = aBorders;
		// The chained constructor ran with zero sizes; now that the DPI is set, the page and
		// left/top borders are converted, so 210 mm at 96 dpi is 793.7 pixels before rounding.
		PageLengths.Horizontal = DimensionToLength(aPageDimensions.Horizontal, RptDirection.Horizontal);
		PageLengths.Vertical = DimensionToLength(aPageDimensions.Vertical, RptDirection.Vertical);
		PageOffset.Horizontal = DimensionToLength(aBorders.Left, RptDirection.Horizontal);
		PageOffset.Vertical = DimensionToLength(aBorders.Top, RptDirection.Vertical);
		} // RptImageFormatter

	// methods

	public void Format()
		{ // Format
		// The order is required: boxes are built, measured and formatted, and then split into the
		// pages that Render draws.
		MakeBoxes();
		FormatBoxes();
		PaginateBoxes();
		} // Format

	/// <summary>
	/// One file per page: the page number replaces '#' in the file name (as in "report_#.png"),
	/// or is added before the extension.
	/// </summary>
	protected string PageFileName(string aFileName, int aIdx)
		{ // PageFileName
		// The number is one-based when FirstPageNumber is 1: "out/report.png" at index 0 gives
		// "out/report_1.png", and "page#.emf" gives "page1.emf".
		string lNumber = (aIdx + FirstPageNumber).ToString();
		return aFileName.Contains("#") ? aFileName.Replace("#", lNumber) :
			Path.Combine(Path.GetDirectoryName(aFileName), Path.GetFileNameWithoutExtension(aFileName) + "_" + lNumber + Path.GetExtension(aFileName));
		} // PageFileName

	/// <summary>
	/// Writes every page as a PNG file, metafile pages included; a page that yields no bitmap is
	/// skipped, and each bitmap is disposed after saving.
	/// </summary>
	public void SaveToBitmaps(string aFileName)
		{ // SaveToBitmaps
		for (int i = 0; i < ImagePageCount; i++) {
			using (var lBitmap = GetImageAsBitmap(i)) {
				lBitmap?.Save(PageFileName(aFileName, i), ImageFormat.Png);
				}
			} // for
		} // SaveToBitmaps

	/// <summary>Writes the pages that were recorded as metafiles.</summary>
	public void SaveToMetafiles(string aFileName)
		{ // SaveToMetafiles
		// Bitmap pages are skipped, but file numbers follow the page index, so the numbering can
		// have gaps.
		for (int i = 0; i < ImagePageCount; i++) {
			if (this[i].IsMetafile) {
				File.WriteAllBytes(PageFileName(aFileName, i), this[i].MetafileData);
				}
			} // for
		} // SaveToMetafiles

	public virtual void Render()
		{ // Render
		// A render pass pushes one base font and line height for all pages and pops them in the
		// finally block, which also returns the state to Idle.
		ClearContext();
		State = FmtState.Rendering;
		Aborted = false;
		fImagePages = new List<RptImagePage>();
		PushFormat(new Font(fDefaultFont, FontStyle.Regular));
		fLineHeightStack.Push(InitLineHeight(new RptLine()));
		try {
			for (int i = 0; i <= PageCount - 1; i++) {
				// Aborted is checked before each page, so pages that are already captured stay in
				// ImagePages.
				if (Aborted) break;
				SetPageNumber(i);
				PrepareImage();
				// Tree connectors must not reach back to the previous page.
				fPrevTree = null;
				List<FmtBox> boxes = base[i].Boxes;
				if (boxes != null) {
					foreach (FmtBox box in boxes) {
						RenderBox(box);
						}
					}
				RptImagePage page = CaptureImagePage();
				fImagePages.Add(page);
				} // for 
		} finally {
			fLineHeightStack.Pop();
			PopFormat();
			State = FmtState.Idle;
			} // try 
		} // Render

	public bool HasImage(int aIdx)
		{ // HasImage
		// Checks the bounds, so it can be called with any index before GetImage.
		return aIdx >= 0 && aIdx < ImagePageCount && (this[aIdx]).HasImage();
		} // HasImage

	public Image GetImage(int aIdx)
		{ // GetImage
		// Call HasImage first, since an index past the end gets a null page from the indexer.
		return (this[aIdx]).GetImage();
		} // GetImage

	public Bitmap GetImageAsBitmap(int aIdx)
		{ // GetImageAsBitmap
		return (this[aIdx]).GetImageAsBitmap();
		} // GetImageAsBitmap

	public Metafile GetImageAsMetafile(int aIdx)
		{ // GetImageAsMetafile
		return (this[aIdx]).GetImageAsMetafile();
		} // GetImageAsMetafile

	public void SaveToHtml(string aFileName, RptHtmlParameters aHtmlParams)
		{ // SaveToHtml
		// Writes HTML from the report itself, not from the rendered pages.
		using var lHtmlWriter = new RptHtmlWriter(Report, aHtmlParams);
		lHtmlWriter.WriteToFile(aFileName);
		} // SaveToHtml

	public void SaveToText(string aFileName, FmtLengths aPageDimensions)
		{ // SaveToText
		// A separate text formatter formats and renders the report at the given page size,
		// independently of this formatter's pages.
		using var lTextFormatter = new RptTextFormatter(Report, null, aPageDimensions);
		lTextFormatter.Format();
		lTextFormatter.Render();
		lTextFormatter.WriteToFile(aFileName);
		} // SaveToText

	public void Print(RptPrintDocument aDocument, int aStartPage, bool aTwoPages = false)
		{ // Print
		var lPrinterSettings = aDocument.PrinterSettings;
		// Printer page numbers are one-based and are turned into zero-based indexes here.
		int lMinimumPage = lPrinterSettings.MinimumPage - 1;
		int lMaximumPage = lPrinterSettings.MaximumPage - 1;
		aDocument.Clear();

		switch (lPrinterSettings.PrintRange) {
			case PrintRange.Selection: {
				lMinimumPage = aStartPage;
				lMaximumPage = aStartPage;
				if (aTwoPages) {
					// With aTwoPages the following page is added, capped at the last page: start
					// page 4 of 5 pages (indexes 0–4) stays 4 to 4.
					lMaximumPage = Math.Min(lMinimumPage + 1, PageCount - 1);
					}
				break;
				}
			case PrintRange.SomePages: {
				lMinimumPage = lPrinterSettings.FromPage - 1;
				lMaximumPage = lPrinterSettings.ToPage - 1;
				break;
				}
			case PrintRange.CurrentPage: {
				lMinimumPage = aStartPage;
				lMaximumPage = aStartPage;
				break;
				}
			// For all pages, the printer's minimum and maximum pages are kept.
			default: {
				break;
				}
			} // switch

		// The document prints the pages from First through Last.
		aDocument.First = lMinimumPage;
		aDocument.Last = lMaximumPage;
		aDocument.Print();
		} // Print
	} // RptImageFormatter
} // DexiUtils

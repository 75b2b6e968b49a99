/*
 * Puts an enhanced metafile on the Windows clipboard through user32 and gdi32 calls. The method
 * takes the GDI handle out of the Metafile, copies it, hands the copy to the clipboard, and then
 * deletes the first handle.
 */
using System;

namespace DexiUtils
{
	public class ClipboardMetafileHelper
	{
		private const int CF_BITMAP = 2;
		private const int CF_DIB = 8;
		private const int CF_ENHMETAFILE = 14;
		private const int SRCCOPY = 0xCC0020;

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool OpenClipboard(IntPtr hWndNewOwner);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool EmptyClipboard();

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool IsClipboardFormatAvailable(UInt32 format);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern IntPtr GetClipboardData(UInt32 format);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern IntPtr SetClipboardData(UInt32 uFormat, IntPtr hMem);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern bool CloseClipboard();

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		private static extern IntPtr CopyEnhMetaFile(IntPtr hemfSrc, IntPtr hNULL);

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		private static extern bool DeleteEnhMetaFile(IntPtr hemf);

		public static bool PutEnhMetafileOnClipboard(IntPtr hWnd, System.Drawing.Imaging.Metafile mf)
		{
			bool bResult = false;
			IntPtr hEMF, hEMF2;
			// After GetHenhmetafile the Metafile object can no longer be used for drawing or
			// saving, so callers must not touch mf afterwards.
			hEMF = mf.GetHenhmetafile(); // invalidates mf
			if (!hEMF.Equals(new IntPtr(0)))
			{
				// The clipboard receives this copy and owns it once SetClipboardData succeeds,
				// which is why only hEMF is deleted below.
				hEMF2 = CopyEnhMetaFile(hEMF, new IntPtr(0));
				if (!hEMF2.Equals(new IntPtr(0)))
				{
					if (OpenClipboard(hWnd))
					{
						try
						{
							if (EmptyClipboard())
							{
								IntPtr hRes = SetClipboardData(CF_ENHMETAFILE, hEMF2);
								// The result is true only when SetClipboardData returns the handle
								// it was given.
								bResult = hRes.Equals(hEMF2);
							}
						}
						finally
						{
							// Runs even if a clipboard call throws, so the clipboard is not left
							// open.
							CloseClipboard();
						}
					}
				}
				DeleteEnhMetaFile(hEMF);
			}
			return bResult;
		}
	}
}

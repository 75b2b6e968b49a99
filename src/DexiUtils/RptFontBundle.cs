/*
 * Caches fonts by integer tag, tag 0 being the base font. A lookup returns a cached font, else one
 * the optional maker derives from the base font, else the base font; disposal disposes every
 * cached font, the base font included.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DexiUtils
{
	internal class RptFontBundle : IDisposable
	{
		private Boolean fDisposed;
		private Dictionary<Int32, Font> fFontDictionary;
		private RptFontMaker fFontMaker;

		protected Font GetFont(Int32 aTag)
		{
			Font lResult;
			if (fFontDictionary.ContainsKey(aTag))
			{
				lResult = fFontDictionary[aTag];
			}
			else if (fFontMaker != null)
			{
				lResult = fFontMaker(aTag, BaseFont);
				// Cached so the maker runs once per tag; the bundle then owns and disposes that
				// font.
				fFontDictionary[aTag] = lResult;
			}
			else
			{
				// Not cached, so a maker set later still applies to this tag.
				lResult = BaseFont;
			}
			return lResult;
		}

		public RptFontBundle(Font aBaseFont, RptFontMaker aFontMaker = null)
		{
			if (aBaseFont == null)
			{
				throw new ArgumentNullException("aBaseFont");
			}
			fDisposed = false;
			fFontDictionary = new Dictionary<Int32, Font>();
			// A lookup of tag 0 therefore never calls the maker.
			fFontDictionary[0] = aBaseFont;
			fFontMaker = aFontMaker;
		}

		public RptFontMaker FontMaker
		{
			get
			{
				return fFontMaker;
			}
			set
			{
				fFontMaker = value;
			}
		}

		public Font BaseFont
		{
			get
			{
				return fFontDictionary[0];
			}
		}

		[IndexerName("Font")]
		public Font this[Int32 aTag] { get { return GetFont(aTag); } }

		public virtual void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		public virtual void Dispose(Boolean aDisposing)
		{
			if (fDisposed)
			{
				return;
			}
			if (aDisposing)
			{
				if (fFontDictionary.Values != null)
				{
					foreach (var lFont in fFontDictionary.Values)
					{
						lFont.Dispose();
					}
				}
				fFontDictionary = null;
			}
			fDisposed = true;
		}
	}

}

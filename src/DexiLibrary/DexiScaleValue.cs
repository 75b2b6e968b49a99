/*
 * Holds a scale value that adds a color to a named, described base object, paired with a singleton
 * meta-class that reports the concrete type and creates instances from a name and description or
 * from another object.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace DexiLibrary
{
	public class DexiScaleValue : DexiObject
	{
		// fields
		DexiUtils.ColorInfo fColor;

		public DexiUtils.ColorInfo Color
		{
			get { return fColor; }
			set { fColor = value; }
		}

		public DexiScaleValue(string aName = "", string aDescription = "") : base(aName, aDescription) {}

		/// <summary>
		/// All copying is left to the base constructor; fColor keeps its default value here.
		/// </summary>
		public DexiScaleValue(DexiObject aObject) : base(aObject) {}

		public override DexiObject.MetaClass GetMetaClass()
		{
			return DexiScaleValue.MetaClass.Instance;
		}

		new // we don't want this to be inherited, every derived class has its own
		public class MetaClass : DexiObject.MetaClass
		{
			//fields
			public static readonly MetaClass Instance;

			// methods
			protected MetaClass() {}

			/// <summary>
			/// Runs once, before first access, so Instance is never null when read.
			/// </summary>
			static MetaClass()
			{
				Instance = new MetaClass();
			}

			public override Type ActualType()
			{
				return typeof(DexiScaleValue);
			}

			public object @new(string aName, string aDescription)
			{
				return new DexiScaleValue(aName, aDescription);
			}

			public object @new(DexiObject aObject)
			{
				return new DexiScaleValue(aObject);
			}
		}
	}
}

// Stand-in for the Visual Studio Modeling SDK (diagram side), written from the designer's callers,
// not recalled from the SDK. Pens, brushes and fonts are plain settings kept by resource id in a
// StyleSet; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Names a pen, brush or font in a <see cref="StyleSet"/>.</summary>
	public sealed class StyleSetResourceId : IEquatable<StyleSetResourceId>
	{
		public StyleSetResourceId(string prefix, string name)
		{
			Prefix = prefix ?? string.Empty;
			Name = name ?? string.Empty;
		}

		public string Prefix { get; private set; }
		public string Name { get; private set; }

		public bool Equals(StyleSetResourceId other)
		{
			return other != null && other.Prefix == Prefix && other.Name == Name;
		}

		public override bool Equals(object obj) { return Equals(obj as StyleSetResourceId); }
		public override int GetHashCode() { return Prefix.GetHashCode() ^ Name.GetHashCode(); }
	}

	/// <summary>Pen values.</summary>
	public class PenSettings
	{
		public Color Color { get; set; }
		public DashStyle DashStyle { get; set; }
	}

	/// <summary>Brush values.</summary>
	public class BrushSettings
	{
		public Color Color { get; set; }
	}

	/// <summary>Font values.</summary>
	public class FontSettings
	{
		public FontStyle Style { get; set; }
		/// <summary>Height in diagram units (inches).</summary>
		public float Size { get; set; }
	}

	/// <summary>Well-known pen ids.</summary>
	public static class DiagramPens
	{
		public static readonly StyleSetResourceId ShapeOutline = new StyleSetResourceId(string.Empty, "ShapeOutline");
		public static readonly StyleSetResourceId ConnectionLine = new StyleSetResourceId(string.Empty, "ConnectionLine");
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecorator");
	}

	/// <summary>Well-known brush ids.</summary>
	public static class DiagramBrushes
	{
		public static readonly StyleSetResourceId ShapeBackground = new StyleSetResourceId(string.Empty, "ShapeBackground");
		public static readonly StyleSetResourceId ConnectionLineDecorator = new StyleSetResourceId(string.Empty, "ConnectionLineDecorator");
	}

	/// <summary>Well-known font ids.</summary>
	public static class DiagramFonts
	{
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
	}

	/// <summary>A set of pens, brushes and fonts by id.</summary>
	public class StyleSet
	{
		private readonly Dictionary<StyleSetResourceId, PenSettings> pens = new Dictionary<StyleSetResourceId, PenSettings>();
		private readonly Dictionary<StyleSetResourceId, BrushSettings> brushes = new Dictionary<StyleSetResourceId, BrushSettings>();
		private readonly Dictionary<StyleSetResourceId, FontSettings> fonts = new Dictionary<StyleSetResourceId, FontSettings>();

		/// <summary>Adds or replaces a pen.</summary>
		public void OverridePen(StyleSetResourceId penId, PenSettings settings)
		{
			pens[penId] = settings;
		}

		/// <summary>Adds or replaces a brush.</summary>
		public void OverrideBrush(StyleSetResourceId brushId, BrushSettings settings)
		{
			brushes[brushId] = settings;
		}

		/// <summary>Adds a font; nothing is drawn, so the base font is not read.</summary>
		public void AddFont(StyleSetResourceId fontId, StyleSetResourceId baseFontId, FontSettings settings)
		{
			fonts[fontId] = settings;
		}
	}

	/// <summary>The outline kind of a shape.</summary>
	public class ShapeGeometry
	{
		public ShapeGeometry(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
		public override string ToString() { return Name; }
	}

	/// <summary>The shape geometries the designer names.</summary>
	public static class ShapeGeometries
	{
		public static readonly ShapeGeometry Rectangle = new ShapeGeometry("Rectangle");
		public static readonly ShapeGeometry RoundedRectangle = new ShapeGeometry("RoundedRectangle");
	}

	/// <summary>Turns a resource object into an image.</summary>
	public static class ImageHelper
	{
		/// <summary>Returns the object as an Image: an Image as is, an Icon as a bitmap, bytes decoded; null stays null.</summary>
		public static Image GetImage(object resource)
		{
			if (resource == null) return null;
			Image image = resource as Image;
			if (image != null) return image;
			Icon icon = resource as Icon;
			if (icon != null) return icon.ToBitmap();
			byte[] bytes = resource as byte[];
			if (bytes != null)
			{
				using (System.IO.MemoryStream stream = new System.IO.MemoryStream(bytes))
				{
					return new Bitmap(Image.FromStream(stream));
				}
			}
			throw new ArgumentException("Not an image resource: " + resource.GetType().FullName, "resource");
		}
	}
}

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
		public override string ToString() { return Prefix.Length == 0 ? Name : Prefix + "." + Name; }
	}

	/// <summary>Pen values; only the values that were set override an inherited pen.</summary>
	public class PenSettings
	{
		private Color? color;
		private DashStyle? dashStyle;
		private float? width;

		public Color Color { get { return color ?? Color.Black; } set { color = value; } }
		public DashStyle DashStyle { get { return dashStyle ?? DashStyle.Solid; } set { dashStyle = value; } }
		public float Width { get { return width ?? 0.01f; } set { width = value; } }

		internal PenSettings MergeOnto(PenSettings inherited)
		{
			PenSettings result = new PenSettings();
			result.color = color ?? (inherited == null ? null : inherited.color);
			result.dashStyle = dashStyle ?? (inherited == null ? null : inherited.dashStyle);
			result.width = width ?? (inherited == null ? null : inherited.width);
			return result;
		}
	}

	/// <summary>Brush values; only the values that were set override an inherited brush.</summary>
	public class BrushSettings
	{
		private Color? color;

		public Color Color { get { return color ?? Color.White; } set { color = value; } }

		internal BrushSettings MergeOnto(BrushSettings inherited)
		{
			BrushSettings result = new BrushSettings();
			result.color = color ?? (inherited == null ? null : inherited.color);
			return result;
		}
	}

	/// <summary>Font values; only the values that were set override the base font.</summary>
	public class FontSettings
	{
		private FontStyle? style;
		private float? size;
		private string faceName;

		public FontStyle Style { get { return style ?? FontStyle.Regular; } set { style = value; } }
		/// <summary>Height in diagram units (inches).</summary>
		public float Size { get { return size ?? 0.1f; } set { size = value; } }
		public string FaceName { get { return faceName ?? "Tahoma"; } set { faceName = value; } }

		internal FontSettings MergeOnto(FontSettings inherited)
		{
			FontSettings result = new FontSettings();
			result.style = style ?? (inherited == null ? null : inherited.style);
			result.size = size ?? (inherited == null ? null : inherited.size);
			result.faceName = faceName ?? (inherited == null ? null : inherited.faceName);
			return result;
		}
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
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
	}

	/// <summary>Well-known font ids.</summary>
	public static class DiagramFonts
	{
		public static readonly StyleSetResourceId ShapeText = new StyleSetResourceId(string.Empty, "ShapeText");
	}

	/// <summary>A set of pens, brushes and fonts by id, optionally over a parent set.</summary>
	public class StyleSet
	{
		private readonly StyleSet parent;
		private readonly Dictionary<StyleSetResourceId, PenSettings> pens = new Dictionary<StyleSetResourceId, PenSettings>();
		private readonly Dictionary<StyleSetResourceId, BrushSettings> brushes = new Dictionary<StyleSetResourceId, BrushSettings>();
		private readonly Dictionary<StyleSetResourceId, FontSettings> fonts = new Dictionary<StyleSetResourceId, FontSettings>();

		public StyleSet()
		{
		}

		public StyleSet(StyleSet parent)
		{
			this.parent = parent;
		}

		/// <summary>Adds or overrides a pen; the values given replace those of the pen it overrides.</summary>
		public void OverridePen(StyleSetResourceId penId, PenSettings settings)
		{
			if (penId == null) throw new ArgumentNullException("penId");
			if (settings == null) throw new ArgumentNullException("settings");
			pens[penId] = settings.MergeOnto(GetPen(penId));
		}

		/// <summary>Adds or overrides a brush.</summary>
		public void OverrideBrush(StyleSetResourceId brushId, BrushSettings settings)
		{
			if (brushId == null) throw new ArgumentNullException("brushId");
			if (settings == null) throw new ArgumentNullException("settings");
			brushes[brushId] = settings.MergeOnto(GetBrush(brushId));
		}

		/// <summary>Adds a font that takes the base font's values, changed by the given settings.</summary>
		public void AddFont(StyleSetResourceId fontId, StyleSetResourceId baseFontId, FontSettings settings)
		{
			if (fontId == null) throw new ArgumentNullException("fontId");
			if (settings == null) throw new ArgumentNullException("settings");
			fonts[fontId] = settings.MergeOnto(baseFontId == null ? null : GetFont(baseFontId));
		}

		public PenSettings GetPen(StyleSetResourceId penId)
		{
			PenSettings value;
			if (pens.TryGetValue(penId, out value)) return value;
			return parent == null ? null : parent.GetPen(penId);
		}

		public BrushSettings GetBrush(StyleSetResourceId brushId)
		{
			BrushSettings value;
			if (brushes.TryGetValue(brushId, out value)) return value;
			return parent == null ? null : parent.GetBrush(brushId);
		}

		public FontSettings GetFont(StyleSetResourceId fontId)
		{
			FontSettings value;
			if (fonts.TryGetValue(fontId, out value)) return value;
			return parent == null ? null : parent.GetFont(fontId);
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

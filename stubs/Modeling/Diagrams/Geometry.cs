// Stand-in for the Visual Studio Modeling SDK (diagram side), written from the designer's callers,
// not recalled from the SDK: the value types that hold sizes, points and rectangles in diagram units.
using System;
using System.Globalization;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>A width and a height in diagram units.</summary>
	[Serializable]
	public struct SizeD : IEquatable<SizeD>
	{
		public static readonly SizeD Empty = new SizeD(0, 0);

		public SizeD(double width, double height)
		{
			Width = width;
			Height = height;
		}

		public double Width { get; set; }
		public double Height { get; set; }
		public bool IsEmpty { get { return Width == 0 && Height == 0; } }

		public bool Equals(SizeD other) { return Width == other.Width && Height == other.Height; }
		public override bool Equals(object obj) { return obj is SizeD && Equals((SizeD)obj); }
		public override int GetHashCode() { return Width.GetHashCode() ^ (Height.GetHashCode() << 1); }
		public static bool operator ==(SizeD a, SizeD b) { return a.Equals(b); }
		public static bool operator !=(SizeD a, SizeD b) { return !a.Equals(b); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", Width, Height); }
	}

	/// <summary>A point in diagram units.</summary>
	[Serializable]
	public struct PointD : IEquatable<PointD>
	{
		public static readonly PointD Empty = new PointD(0, 0);

		public PointD(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }
		public double Y { get; set; }
		public bool IsEmpty { get { return X == 0 && Y == 0; } }

		public bool Equals(PointD other) { return X == other.X && Y == other.Y; }
		public override bool Equals(object obj) { return obj is PointD && Equals((PointD)obj); }
		public override int GetHashCode() { return X.GetHashCode() ^ (Y.GetHashCode() << 1); }
		public static bool operator ==(PointD a, PointD b) { return a.Equals(b); }
		public static bool operator !=(PointD a, PointD b) { return !a.Equals(b); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", X, Y); }
	}

	/// <summary>A rectangle in diagram units; text form "x, y, width, height" (invariant culture).</summary>
	[Serializable]
	public struct RectangleD : IEquatable<RectangleD>
	{
		public static readonly RectangleD Empty = new RectangleD(0, 0, 0, 0);

		public RectangleD(double x, double y, double width, double height)
		{
			X = x;
			Y = y;
			Width = width;
			Height = height;
		}

		public RectangleD(PointD location, SizeD size)
			: this(location.X, location.Y, size.Width, size.Height)
		{
		}

		public double X { get; set; }
		public double Y { get; set; }
		public double Width { get; set; }
		public double Height { get; set; }
		public double Right { get { return X + Width; } }
		public double Bottom { get { return Y + Height; } }
		public bool IsEmpty { get { return Width == 0 && Height == 0; } }

		public PointD Location
		{
			get { return new PointD(X, Y); }
			set { X = value.X; Y = value.Y; }
		}

		public SizeD Size
		{
			get { return new SizeD(Width, Height); }
			set { Width = value.Width; Height = value.Height; }
		}

		public bool Contains(PointD point)
		{
			return point.X >= X && point.X <= Right && point.Y >= Y && point.Y <= Bottom;
		}

		/// <summary>Parses the text form written by <see cref="ToString"/>.</summary>
		public static RectangleD Parse(string text)
		{
			if (text == null) throw new ArgumentNullException("text");
			string[] parts = text.Split(',');
			if (parts.Length != 4) throw new FormatException("Expected 'x, y, width, height': " + text);
			double[] v = new double[4];
			for (int i = 0; i < 4; i++)
			{
				v[i] = double.Parse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
			}
			return new RectangleD(v[0], v[1], v[2], v[3]);
		}

		public bool Equals(RectangleD other) { return X == other.X && Y == other.Y && Width == other.Width && Height == other.Height; }
		public override bool Equals(object obj) { return obj is RectangleD && Equals((RectangleD)obj); }
		public override int GetHashCode() { return Location.GetHashCode() ^ (Size.GetHashCode() << 2); }
		public static bool operator ==(RectangleD a, RectangleD b) { return a.Equals(b); }
		public static bool operator !=(RectangleD a, RectangleD b) { return !a.Equals(b); }

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0}, {1}, {2}, {3}", X, Y, Width, Height);
		}
	}
}

namespace SOLMEREN.Tools.Dsl
{
	using System.Drawing;
	using Microsoft.VisualStudio.Modeling;
	using Microsoft.VisualStudio.Modeling.Diagrams;
	
	// shortcuts
	using Point		= System.Drawing.Point;
	using Size		= System.Drawing.Size;
	using Color		= System.Drawing.Color;
	using Font		= System.Drawing.Font;
	using Rectangle	= Microsoft.VisualStudio.Modeling.Diagrams.RectangleD;

	public class ClassSerializer : ClassSerializerBase
	{
		public ClassSerializer()
			: base()
		{
			//
			// Please do not remove this constructor as it is used by
			// the Domain Model Serialization Behavior.
			//
		}
	}
}

// Stand-in for the Visual Studio Modeling SDK (diagram side), written from the designer's callers,
// not recalled from the SDK. Shape fields hold what a shape shows (text bound to a domain property,
// or an image); decorators place a field on a shape or a connector. Nothing is drawn: a field's
// value is read on demand from the shape's model element.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Names the domain property whose value a field shows.</summary>
	public class AssociatedPropertyInfo
	{
		public AssociatedPropertyInfo(Guid propertyId)
		{
			PropertyId = propertyId;
		}

		public Guid PropertyId { get; private set; }
	}

	/// <summary>Minimum extent of a text field.</summary>
	public class AnchoringBehavior
	{
		public double MinimumHeightInLines { get; set; }
		public double MinimumWidthInCharacters { get; set; }
	}

	/// <summary>Something a shape shows, named within its shape class.</summary>
	public abstract class ShapeField
	{
		private readonly AnchoringBehavior anchoringBehavior = new AnchoringBehavior();

		protected ShapeField(string fieldName)
		{
			if (fieldName == null) throw new ArgumentNullException("fieldName");
			Name = fieldName;
		}

		public string Name { get; private set; }
		public bool DefaultFocusable { get; set; }
		public AccessibleStates DefaultAccessibleState { get; set; }
		public AnchoringBehavior AnchoringBehavior { get { return anchoringBehavior; } }

		/// <summary>The domain property bound by <see cref="AssociateValueWith"/>, or null.</summary>
		public AssociatedPropertyInfo AssociatedProperty { get; private set; }

		/// <summary>Binds the field to a domain property of the shape's model element.</summary>
		public void AssociateValueWith(Store store, AssociatedPropertyInfo propertyInfo)
		{
			if (propertyInfo == null) throw new ArgumentNullException("propertyInfo");
			AssociatedProperty = propertyInfo;
		}

		/// <summary>The bound property's value on the shape's model element, or null when unbound or unset.</summary>
		public virtual object GetValue(ShapeElement parentShape)
		{
			if (parentShape == null || AssociatedProperty == null) return null;
			ModelElement element = parentShape.ModelElement;
			if (element == null || element.IsDeleted) return null;
			DomainPropertyInfo property = element.Store.DomainDataDirectory.GetDomainProperty(AssociatedProperty.PropertyId);
			return property == null ? null : property.GetValue(element);
		}
	}

	/// <summary>A text label.</summary>
	public class TextField : ShapeField
	{
		public TextField(string fieldName)
			: base(fieldName)
		{
			DefaultText = string.Empty;
		}

		public string DefaultText { get; set; }
		public bool DefaultAutoSize { get; set; }
		public StyleSetResourceId DefaultFontId { get; set; }

		/// <summary>The text shown on the given shape: the bound property's value, else the default text.</summary>
		public virtual string GetDisplayText(ShapeElement parentShape)
		{
			object value = GetValue(parentShape);
			if (value == null) return AssociatedProperty == null ? DefaultText : string.Empty;
			return Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
		}
	}

	/// <summary>An image.</summary>
	public class ImageField : ShapeField
	{
		public ImageField(string fieldName)
			: base(fieldName)
		{
		}

		public Image DefaultImage { get; set; }
	}

	/// <summary>Where a decorator sits on a node shape.</summary>
	public enum ShapeDecoratorPosition
	{
		InnerTopLeft,
		InnerTopCenter,
		InnerTopRight,
		Center
	}

	/// <summary>Where a decorator sits on a connector.</summary>
	public enum ConnectorDecoratorPosition
	{
		Center
	}

	/// <summary>Places a shape field on a shape.</summary>
	public abstract class Decorator
	{
		protected Decorator(ShapeField field, PointD offset)
		{
			if (field == null) throw new ArgumentNullException("field");
			Field = field;
			Offset = offset;
		}

		public ShapeField Field { get; private set; }
		public PointD Offset { get; private set; }
		public string Name { get { return Field.Name; } }

		/// <summary>Whether the decorator needs a host shape of its own (never, for inner and connector positions).</summary>
		public virtual bool RequiresHost { get { return false; } }

		/// <summary>The shape that carries the decorator: the parent shape itself.</summary>
		public virtual ShapeElement GetHostShape(ShapeElement parentShape)
		{
			return parentShape;
		}

		/// <summary>Sets up the host shape: it is shown again with this decorator.</summary>
		public virtual void ConfigureHostShape(ShapeElement parentShape)
		{
			ShapeElement host = GetHostShape(parentShape);
			if (host != null) host.Invalidate();
		}

		/// <summary>Moves the host shape after its parent moved: it is shown again.</summary>
		public virtual void RepositionHostShape(ShapeElement hostShape)
		{
			if (hostShape != null) hostShape.Invalidate();
		}

		/// <summary>Binds the decorator's field to a domain property.</summary>
		public void AssociateValueWith(Store store, AssociatedPropertyInfo propertyInfo)
		{
			Field.AssociateValueWith(store, propertyInfo);
		}

		/// <summary>Shows the new value on every shape of the element that is of the given domain class.</summary>
		public void UpdateDecoratorHostShapes(ModelElement element, Guid domainClassId)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (element.IsDeleted) return;
			DomainClassInfo elementClass = element.GetDomainClass();
			if (elementClass.Id != domainClassId && !elementClass.IsDerivedFrom(domainClassId)) return;
			foreach (PresentationElement pel in PresentationViewsSubject.GetPresentation(element))
			{
				ShapeElement shape = pel as ShapeElement;
				if (shape != null && shape.Decorators.Contains(this))
				{
					GetHostShape(shape).Invalidate();
				}
			}
		}

		/// <summary>The text this decorator shows on a shape (empty for image fields).</summary>
		public string GetDisplayText(ShapeElement parentShape)
		{
			TextField text = Field as TextField;
			return text == null ? string.Empty : text.GetDisplayText(parentShape);
		}
	}

	/// <summary>A decorator on a node shape.</summary>
	public class ShapeDecorator : Decorator
	{
		public ShapeDecorator(ShapeField field, ShapeDecoratorPosition position, PointD offset)
			: base(field, offset)
		{
			Position = position;
		}

		public ShapeDecoratorPosition Position { get; private set; }
	}

	/// <summary>A decorator on a connector.</summary>
	public class ConnectorDecorator : Decorator
	{
		public ConnectorDecorator(ShapeField field, ConnectorDecoratorPosition position, PointD offset)
			: base(field, offset)
		{
			Position = position;
		}

		public ConnectorDecoratorPosition Position { get; private set; }
	}

	/// <summary>An end mark of a connector.</summary>
	public sealed class LinkDecorator
	{
		public static readonly LinkDecorator DecoratorEmptyArrow = new LinkDecorator("EmptyArrow");
		public static readonly LinkDecorator DecoratorHollowArrow = new LinkDecorator("HollowArrow");

		private LinkDecorator(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
		public override string ToString() { return Name; }
	}
}

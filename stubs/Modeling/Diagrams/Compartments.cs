// Stand-in for the Visual Studio Modeling SDK (diagram side), written from the designer's callers,
// not recalled from the SDK. A compartment shape nests one list compartment per description; a
// compartment mapping fills a compartment with the elements its getter returns for the shape's
// subject, and each item shows the value of the mapping's display property.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;

namespace Microsoft.VisualStudio.Modeling.Diagrams
{
	/// <summary>Describes a compartment of a compartment shape.</summary>
	public abstract class CompartmentDescription
	{
		protected CompartmentDescription(string name, string title, Color titleFillColor, Color compartmentFillColor)
		{
			if (name == null) throw new ArgumentNullException("name");
			Name = name;
			Title = title;
			TitleFillColor = titleFillColor;
			CompartmentFillColor = compartmentFillColor;
		}

		public string Name { get; private set; }
		public string Title { get; private set; }
		public Color TitleFillColor { get; private set; }
		public Color CompartmentFillColor { get; private set; }
	}

	/// <summary>Describes a compartment that lists elements.</summary>
	public class ElementListCompartmentDescription : CompartmentDescription
	{
		public ElementListCompartmentDescription(string name, string title, Color titleFillColor, Color compartmentFillColor)
			: base(name, title, titleFillColor, compartmentFillColor)
		{
		}
	}

	/// <summary>Says how a compartment of a shape gets its content from the shape's subject.</summary>
	public abstract class CompartmentMapping
	{
		protected CompartmentMapping(string compartmentId)
		{
			if (compartmentId == null) throw new ArgumentNullException("compartmentId");
			CompartmentId = compartmentId;
		}

		/// <summary>Name of the compartment (its description's name).</summary>
		public string CompartmentId { get; private set; }

		/// <summary>Fills the mapped compartment of the given shape from the shape's subject.</summary>
		public abstract void InitializeCompartmentShape(CompartmentShape parentShape);
	}

	/// <summary>Returns the elements a list compartment shows for a subject element.</summary>
	public delegate IList ElementListGetter(ModelElement rootElement);

	/// <summary>Maps a list compartment to the elements a getter returns, shown by a display property.</summary>
	public class ElementListCompartmentMapping : CompartmentMapping
	{
		private readonly ElementListGetter elementListGetter;

		public ElementListCompartmentMapping(string compartmentId, Guid displayPropertyId, Guid elementDomainClassId, ElementListGetter elementListGetter)
			: base(compartmentId)
		{
			if (elementListGetter == null) throw new ArgumentNullException("elementListGetter");
			DisplayPropertyId = displayPropertyId;
			ElementDomainClassId = elementDomainClassId;
			this.elementListGetter = elementListGetter;
		}

		public Guid DisplayPropertyId { get; private set; }
		public Guid ElementDomainClassId { get; private set; }

		public override void InitializeCompartmentShape(CompartmentShape parentShape)
		{
			if (parentShape == null) throw new ArgumentNullException("parentShape");
			ElementListCompartment compartment = parentShape.FindCompartment(CompartmentId) as ElementListCompartment;
			if (compartment == null) return;
			List<ModelElement> items = new List<ModelElement>();
			ModelElement root = parentShape.ModelElement;
			if (root != null && !root.IsDeleted)
			{
				IList elements = this.elementListGetter(root);
				if (elements != null)
				{
					foreach (ModelElement element in elements)
					{
						if (element == null || element.IsDeleted) continue;
						DomainClassInfo elementClass = element.GetDomainClass();
						if (elementClass.Id == ElementDomainClassId || elementClass.IsDerivedFrom(ElementDomainClassId)) items.Add(element);
					}
				}
			}
			compartment.SetItems(items, DisplayPropertyId);
		}
	}

	/// <summary>A region of a compartment shape.</summary>
	[DomainObjectId("1319dbb7-2c6a-4c4b-8f3e-e48cfc974c16")]
	public abstract class Compartment : NodeShape
	{
		public static readonly new Guid DomainClassId = new Guid("1319dbb7-2c6a-4c4b-8f3e-e48cfc974c16");

		protected Compartment(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>The description's name.</summary>
		public string Name { get; internal set; }

		/// <summary>The description's title.</summary>
		public string Title { get; internal set; }
	}

	/// <summary>A compartment that lists elements by a display property.</summary>
	[DomainObjectId("641ea1d1-bfde-4f4e-a547-060dba283ae4")]
	public class ElementListCompartment : Compartment
	{
		public static readonly new Guid DomainClassId = new Guid("641ea1d1-bfde-4f4e-a547-060dba283ae4");

		private List<ModelElement> items = new List<ModelElement>();
		private Guid displayPropertyId;

		public ElementListCompartment(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>The listed elements, in the order the mapping gave them.</summary>
		public ReadOnlyCollection<ModelElement> Items
		{
			get { return this.items.AsReadOnly(); }
		}

		/// <summary>The text of each listed element: its display property's value.</summary>
		public ReadOnlyCollection<string> ItemTexts
		{
			get
			{
				List<string> texts = new List<string>(this.items.Count);
				foreach (ModelElement item in this.items)
				{
					object value = null;
					if (!item.IsDeleted)
					{
						DomainPropertyInfo property = item.Store.DomainDataDirectory.FindDomainProperty(this.displayPropertyId);
						if (property != null) value = property.GetValue(item);
					}
					texts.Add(Convert.ToString(value, CultureInfo.CurrentCulture));
				}
				return texts.AsReadOnly();
			}
		}

		internal void SetItems(List<ModelElement> newItems, Guid newDisplayPropertyId)
		{
			this.items = newItems;
			this.displayPropertyId = newDisplayPropertyId;
			this.Invalidate();
		}
	}

	/// <summary>A node shape made of a header and list compartments.</summary>
	[DomainObjectId("f4d42b49-5554-47c0-977f-8d3bde142fb6")]
	public abstract class CompartmentShape : NodeShape
	{
		public static readonly new Guid DomainClassId = new Guid("f4d42b49-5554-47c0-977f-8d3bde142fb6");

		/// <summary>Height of the header and of a compartment title, in diagram units.</summary>
		private const double HeaderHeight = 0.3;

		protected CompartmentShape(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>Creates one compartment per description, stacked under the header.</summary>
		public override void OnInitialize()
		{
			base.OnInitialize();
			CompartmentDescription[] descriptions = this.GetCompartmentDescriptions();
			if (descriptions == null) return;
			double y = HeaderHeight;
			foreach (CompartmentDescription description in descriptions)
			{
				ElementListCompartment compartment = new ElementListCompartment(this.Partition);
				compartment.Name = description.Name;
				compartment.Title = description.Title;
				compartment.Bounds = new RectangleD(0, y, this.Size.Width, HeaderHeight);
				y += HeaderHeight;
				new ParentShapeContainsNestedChildShapes(this, compartment);
			}
		}

		/// <summary>The compartments' descriptions; the base shape has none.</summary>
		public virtual CompartmentDescription[] GetCompartmentDescriptions()
		{
			return new CompartmentDescription[0];
		}

		/// <summary>The mappings for the type of the shape's subject (none without a subject).</summary>
		public CompartmentMapping[] GetCompartmentMappings()
		{
			ModelElement subject = this.ModelElement;
			return subject == null ? new CompartmentMapping[0] : this.GetCompartmentMappings(subject.GetType());
		}

		/// <summary>The mappings for a subject type; the base shape has none.</summary>
		protected virtual CompartmentMapping[] GetCompartmentMappings(Type melType)
		{
			if (melType == null) throw new ArgumentNullException("melType");
			return new CompartmentMapping[0];
		}

		/// <summary>Whether the header shows when only one compartment is shown.</summary>
		public virtual bool IsSingleCompartmentHeaderVisible
		{
			get { return false; }
		}

		/// <summary>The nested compartment with the given name, or null.</summary>
		public Compartment FindCompartment(string compartmentName)
		{
			foreach (ShapeElement child in this.NestedChildShapes)
			{
				Compartment compartment = child as Compartment;
				if (compartment != null && compartment.Name == compartmentName) return compartment;
			}
			return null;
		}

		/// <summary>Fills every compartment from its mapping.</summary>
		internal void RefreshCompartments()
		{
			foreach (CompartmentMapping mapping in this.GetCompartmentMappings())
			{
				mapping.InitializeCompartmentShape(this);
			}
		}

		/// <summary>Showing the shape again reads its compartments' content from the model again.</summary>
		public override void Invalidate()
		{
			base.Invalidate();
			if (!this.IsDeleted) this.RefreshCompartments();
		}
	}
}

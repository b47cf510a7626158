// Stand-in for the Visual Studio Modeling SDK (design-time side), written from the designer's callers,
// not recalled from the SDK: the toolbox item that carries an element prototype, and the attributes
// that take display names and descriptions from a domain model's resources.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;

namespace Microsoft.VisualStudio.Modeling.Design
{
	/// <summary>A toolbox item of a modeling designer: a tab placement, a help keyword and the prototype it drops.</summary>
	public class ModelingToolboxItem : ToolboxItem
	{
		public ModelingToolboxItem(string id, int position, string displayName, Bitmap bitmap, string tabNameId, string tabName,
			string contextSensitiveHelpKeyword, string description, ElementGroupPrototype prototype, ICollection filters)
		{
			if (id == null) throw new ArgumentNullException("id");
			Id = id;
			Position = position;
			TabNameId = tabNameId;
			TabName = tabName;
			ContextSensitiveHelpKeyword = contextSensitiveHelpKeyword;
			Prototype = prototype;
			DisplayName = displayName ?? id;
			Description = description;
			if (bitmap != null) Bitmap = bitmap;
			if (filters != null) Filter = filters;
		}

		public string Id { get; private set; }
		/// <summary>Order of the item in its tab.</summary>
		public int Position { get; private set; }
		public string TabNameId { get; private set; }
		public string TabName { get; private set; }
		public string ContextSensitiveHelpKeyword { get; private set; }
		/// <summary>The elements the item creates when dropped (null for connection tools).</summary>
		public ElementGroupPrototype Prototype { get; private set; }
	}

	/// <summary>A display name read from a resource of the given type's assembly.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class DisplayNameResourceAttribute : DisplayNameAttribute
	{
		private readonly ResourceLookup lookup;

		public DisplayNameResourceAttribute(string resourceId, Type resourceType, string resourceBaseName)
		{
			this.lookup = new ResourceLookup(resourceId, resourceType, resourceBaseName);
		}

		public string ResourceId { get { return this.lookup.ResourceId; } }

		public override string DisplayName
		{
			get { return this.lookup.GetString(); }
		}
	}

	/// <summary>A description read from a resource of the given type's assembly.</summary>
	[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
	public sealed class DescriptionResourceAttribute : DescriptionAttribute
	{
		private readonly ResourceLookup lookup;

		public DescriptionResourceAttribute(string resourceId, Type resourceType, string resourceBaseName)
		{
			this.lookup = new ResourceLookup(resourceId, resourceType, resourceBaseName);
		}

		public string ResourceId { get { return this.lookup.ResourceId; } }

		public override string Description
		{
			get { return this.lookup.GetString(); }
		}
	}

	/// <summary>Reads one string from a named resource set of a type's assembly; the id stands in when the set has no such string.</summary>
	internal sealed class ResourceLookup
	{
		private readonly Type resourceType;
		private readonly string resourceBaseName;

		internal ResourceLookup(string resourceId, Type resourceType, string resourceBaseName)
		{
			if (resourceId == null) throw new ArgumentNullException("resourceId");
			if (resourceType == null) throw new ArgumentNullException("resourceType");
			ResourceId = resourceId;
			this.resourceType = resourceType;
			this.resourceBaseName = resourceBaseName;
		}

		internal string ResourceId { get; private set; }

		internal string GetString()
		{
			ResourceManager manager = new ResourceManager(this.resourceBaseName, this.resourceType.Assembly);
			return manager.GetString(ResourceId) ?? ResourceId;
		}
	}
}

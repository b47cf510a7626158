/*
 * Declares the reference relationship through which a Class is associated with other Class
 * elements. The association carries a Name, which the diagram shows on the association connector
 * and which the code generator turns into a field of the source class typed as the target class.
 * The source class plays SourceClassDomainRoleId (its "Associations", any number), and the target
 * class plays TargetClassDomainRoleId (its "SourceClass", at most one). Neither role propagates a
 * delete: deleting either class removes only the link.
 */
namespace SOLMEREN.Tools.Dsl
{
	#region ClassHasAssociatedClasses domain relationship class

	[global::Microsoft.VisualStudio.Modeling.DomainRelationshipAttribute]
	[global::System.CLSCompliant(true)]
	[global::Microsoft.VisualStudio.Modeling.DomainObjectId("f57feb4f-709c-43cb-b6d6-831f4821668a")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::System.Diagnostics.DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	public class ClassHasAssociatedClasses : global::Microsoft.VisualStudio.Modeling.ElementLink
	{
		#region Constructor, domain class Id

		/// <summary>
		/// ClassHasAssociatedClasses domain class Id.
		/// </summary>
		public static readonly global::System.Guid DomainClassId = new global::System.Guid(0xf57feb4f,0x709c,0x43cb,0xb6,0xd6,0x83,0x1f,0x48,0x21,0x66,0x8a);

		/// <summary>
		/// Constructor. Creates a ClassHasAssociatedClasses link in the same Partition as the given Class.
		/// </summary>
		/// <param name="source">Class to use as the source of the relationship.</param>
		/// <param name="target">Class to use as the target of the relationship.</param>
		public ClassHasAssociatedClasses(global::SOLMEREN.Tools.Dsl.Class source, global::SOLMEREN.Tools.Dsl.Class target)
			: base((source != null ? source.Partition : null), new global::Microsoft.VisualStudio.Modeling.RoleAssignment[] { new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ClassHasAssociatedClasses.SourceClassDomainRoleId, source), new global::Microsoft.VisualStudio.Modeling.RoleAssignment(ClassHasAssociatedClasses.TargetClassDomainRoleId, target) }, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		public ClassHasAssociatedClasses(global::Microsoft.VisualStudio.Modeling.Partition partition, params global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments)
			: this(partition, roleAssignments, null)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="partition">Partition where new link is to be created.</param>
		/// <param name="roleAssignments">List of relationship role assignments.</param>
		/// <param name="propertyAssignments">List of properties assignments to set on the new link.</param>
		public ClassHasAssociatedClasses(global::Microsoft.VisualStudio.Modeling.Partition partition, global::Microsoft.VisualStudio.Modeling.RoleAssignment[] roleAssignments, global::Microsoft.VisualStudio.Modeling.PropertyAssignment[] propertyAssignments)
			: base(partition, roleAssignments, propertyAssignments)
		{
		}
		#endregion
		#region Role Id definitions

		/// <summary>
		/// ClassHasAssociatedClasses.SourceClass domain role Id.
		/// </summary>
		public static readonly global::System.Guid SourceClassDomainRoleId = new global::System.Guid(0x2369f56e,0xbc22,0x4e43,0x8b,0xf8,0x0c,0x09,0x0f,0xfc,0x85,0xef);

		/// <summary>
		/// ClassHasAssociatedClasses.TargetClass domain role Id.
		/// </summary>
		public static readonly global::System.Guid TargetClassDomainRoleId = new global::System.Guid(0xb2cad949,0xe228,0x4491,0x8d,0x3a,0xc7,0x26,0xcd,0x2b,0xd5,0x82);

		#endregion
		#region Name domain property code

		/// <summary>
		/// Name domain property identifier.
		/// </summary>
		public static readonly global::System.Guid NameDomainPropertyId = new global::System.Guid(0x5e4cc2b2,0xa31d,0x4efd,0xa2,0x3e,0x49,0x8f,0xed,0x28,0xd7,0x6d);

		/// <summary>
		/// Backing field for Name. The association connector's "Name" decorator shows it.
		/// </summary>
		private string namePropertyStorage = string.Empty;

		/// <summary>Gets or sets the value of Name domain property.</summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses/Name.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses/Name.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.ElementNameAttribute]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("5e4cc2b2-a31d-4efd-a23e-498fed28d76d")]
		public string Name
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.namePropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				NamePropertyHandler.Instance.SetValue(this, value);
			}
		}

		/// <summary>
		/// Value handler for the ClassHasAssociatedClasses.Name domain property.
		/// </summary>
		internal sealed partial class NamePropertyHandler : global::Microsoft.VisualStudio.Modeling.DomainPropertyValueHandler<ClassHasAssociatedClasses, string>
		{
			private NamePropertyHandler() { }

			/// <summary>
			/// Gets the singleton instance of the ClassHasAssociatedClasses.Name domain property value handler.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();

			/// <summary>
			/// Gets the Id of the ClassHasAssociatedClasses.Name domain property.
			/// </summary>
			public sealed override global::System.Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return NameDomainPropertyId;
				}
			}

			/// <summary>
			/// Gets a strongly-typed value of the property on specified element.
			/// </summary>
			public override sealed string GetValue(ClassHasAssociatedClasses element)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				return element.namePropertyStorage;
			}

			/// <summary>
			/// Sets property value on an element; raises the change notifications only when the value differs.
			/// </summary>
			public override sealed void SetValue(ClassHasAssociatedClasses element, string newValue)
			{
				if (element == null) throw new global::System.ArgumentNullException("element");
				string oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					element.namePropertyStorage = newValue;
					ValueChanged(element, oldValue, newValue);
				}
			}
		}

		#endregion
		#region Domain role properties

		#region ClassHasAssociatedClasses.SourceClass domain role backing property

		/// <summary>
		/// The class that holds the association.
		/// (The ClassHasAssociatedClasses.SourceClass role represents the ClassBase.Associations property of the Class class.)
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Source, PropertyName = "Associations", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses/SourceClass.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroMany)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("2369f56e-bc22-4e43-8bf8-0c090ffc85ef")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses/SourceClass.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses/SourceClass.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual global::SOLMEREN.Tools.Dsl.Class SourceClass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::SOLMEREN.Tools.Dsl.Class)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses.SourceClassDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses.SourceClassDomainRoleId, value);
			}
		}
		#endregion
		#region ClassHasAssociatedClasses.TargetClass domain role backing property

		/// <summary>
		/// The class that the association refers to.
		/// (The ClassHasAssociatedClasses.TargetClass role represents the ClassBase.SourceClass property of the Class class.)
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.DomainRole(global::Microsoft.VisualStudio.Modeling.DomainRoleOrder.Target, PropertyName = "SourceClass", PropertyDisplayNameKey = "SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses/TargetClass.PropertyDisplayName", Multiplicity = global::Microsoft.VisualStudio.Modeling.Multiplicity.ZeroOne)]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("b2cad949-e228-4491-8d3a-c726cd2bd582")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses/TargetClass.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses/TargetClass.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		public virtual global::SOLMEREN.Tools.Dsl.Class TargetClass
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return (global::SOLMEREN.Tools.Dsl.Class)global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses.TargetClassDomainRoleId);
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetRolePlayer(this, SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses.TargetClassDomainRoleId, value);
			}
		}
		#endregion
		#endregion
		#region Helper methods for links

		/// <summary>
		/// Gets the links from the given class to the classes it is associated with.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses> GetLinksToAssociations(global::SOLMEREN.Tools.Dsl.Class sourceClassInstance)
		{
			return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses>(sourceClassInstance, ClassHasAssociatedClasses.SourceClassDomainRoleId);
		}

		/// <summary>
		/// Gets the link through which another class is associated with the given class, or null.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses GetLinkToSourceClass(global::SOLMEREN.Tools.Dsl.Class targetClassInstance)
		{
			global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses>(targetClassInstance, ClassHasAssociatedClasses.TargetClassDomainRoleId);
			global::System.Diagnostics.Debug.Assert(links.Count <= 1, "Multiplicity of TargetClass not obeyed.");
			if (links.Count == 0)
			{
				return null;
			}
			return links[0];
		}

		/// <summary>
		/// Gets the links from source to target.
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough]
		public static global::System.Collections.ObjectModel.ReadOnlyCollection<global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses> GetLinks(global::SOLMEREN.Tools.Dsl.Class source, global::SOLMEREN.Tools.Dsl.Class target)
		{
			global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses> outLinks = new global::System.Collections.Generic.List<global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses>();
			global::System.Collections.Generic.IList<global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses> links = global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetElementLinks<global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses>(source, ClassHasAssociatedClasses.SourceClassDomainRoleId);
			foreach (global::SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses link in links)
			{
				if (target.Equals(link.TargetClass))
				{
					outLinks.Add(link);
				}
			}
			return outLinks.AsReadOnly();
		}
		#endregion
	}
	#endregion // ClassHasAssociatedClasses domain relationship class
}

using global::System;
using global::System.CodeDom.Compiler;
using global::System.ComponentModel;
using global::System.Diagnostics;
using global::System.Diagnostics.CodeAnalysis;
using global::System.Drawing;
using global::System.Drawing.Design;
using global::System.Globalization;
using global::System.Windows.Forms;
using global::Microsoft.VisualStudio.Modeling;
using global::Microsoft.VisualStudio.Modeling.Design;
using global::Microsoft.VisualStudio.Modeling.Diagrams;
using SOLMEREN.Tools.Dsl;

namespace SOLMEREN.Tools.Dsl
{
	#region Namespace domain class

	/// <summary>
	/// DomainClass Namespace.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.Namespace.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.Namespace.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DebuggerDisplay("{GetType().Name,nq} (Name = {namePropertyStorage})")]
	[CLSCompliant(true)]
	[DomainObjectId("41bf6f0b-2dc3-4f19-83c2-90fae1e58c6c")]
	public class Namespace : ModelElement
	{
		#region Constructor, domain class Id

		/// <summary>
		/// Namespace domain class Id.
		/// </summary>
		public static readonly Guid DomainClassId = new Guid(0x41bf6f0b, 0x2dc3, 0x4f19, 0x83, 0xc2, 0x90, 0xfa, 0xe1, 0xe5, 0x8c, 0x6c);

		/// <summary>
		/// Namespace Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public Namespace(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// Namespace Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public Namespace(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		#endregion
		#region Fields

		private string namePropertyStorage = string.Empty;
		#endregion

		#region Properties

		/// <summary>
		/// Name domain property Id.
		/// </summary>
		public static readonly Guid NameDomainPropertyId = new Guid(0xc15aa62a, 0x5cb9, 0x4131, 0x97, 0x95, 0xf1, 0xda, 0x8e, 0x4d, 0xb5, 0x40);

		/// <summary>
		/// .
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.Namespace/Name.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.Namespace/Name.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("c15aa62a-5cb9-4131-9795-f1da8e4db540")]
		[ElementName]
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
		/// Gets the collection 'Namespace Has Classes'
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class> Classes
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Class>(this, global::SOLMEREN.Tools.Dsl.NamespaceHasClasses.NamespaceDomainRoleId);
			}
		}

		/// <summary>
		/// Gets the collection 'Namespace Has Interfaces'
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Interface> Interfaces
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Interface>(this, global::SOLMEREN.Tools.Dsl.NamespaceHasInterfaces.NamespaceDomainRoleId);
			}
		}

		/// <summary>
		/// Gets or sets the element related via 'Model Has Namespaces'.
		/// </summary>
		public virtual global::SOLMEREN.Tools.Dsl.Model Model
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.GetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ModelHasNamespaces.NamespaceDomainRoleId) as global::SOLMEREN.Tools.Dsl.Model;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				global::Microsoft.VisualStudio.Modeling.DomainRoleInfo.SetLinkedElement(this, global::SOLMEREN.Tools.Dsl.ModelHasNamespaces.NamespaceDomainRoleId, value);
			}
		}

		/// <summary>
		/// Gets the collection 'Comment References Namespace'
		/// </summary>
		public virtual global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Comment> comments
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return new global::Microsoft.VisualStudio.Modeling.LinkedElementCollection<global::SOLMEREN.Tools.Dsl.Comment>(this, global::SOLMEREN.Tools.Dsl.CommentReferencesNamespace.NamespaceDomainRoleId);
			}
		}
		#endregion
		#region Customize property storage and handling

		#region Customize Name property storage and handling

		/// <summary>
		/// Name Value Handler.
		/// </summary>
		internal sealed class NamePropertyHandler : DomainPropertyValueHandler<Namespace, string>
		{
			private NamePropertyHandler()
			{
			}

			/// <summary>
			/// Handler for Name.
			/// </summary>
			public static readonly NamePropertyHandler Instance = new NamePropertyHandler();

			/// <summary>
			/// Name DomainProperty Id.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::SOLMEREN.Tools.Dsl.Namespace.NameDomainPropertyId;
				}
			}

			/// <summary>
			/// Name Value Handler.
			/// </summary>
			public sealed override string GetValue(Namespace element)
			{
				if (element == null)
					throw new ArgumentNullException("element");

				return element.namePropertyStorage;
			}

			/// <summary>
			/// Name Value Handler.
			/// </summary>
			public sealed override void SetValue(Namespace element, string newValue)
			{
				if (element == null)
					throw new ArgumentNullException("element");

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

		#endregion

		#region Merge support

		/// <summary>
		/// Determine whether the root element and its descendants can be merged without conflicts into this element.
		/// </summary>
		/// <param name="rootElement">The root element of the proto element tree.</param>
		/// <param name="elementGroupPrototype">https://msdn.microsoft.com/en-us/library/bb126354.aspx</param>
		/// <returns>True if there are no conflicts; otherwise false.</returns>
		protected override bool CanMerge(ProtoElementBase rootElement, ElementGroupPrototype elementGroupPrototype)
		{
			if (elementGroupPrototype == null)
				throw new ArgumentNullException("elementGroupPrototype");
			
			if (rootElement != null)
			{
				DomainClassInfo classInfo = Partition.DomainDataDirectory.GetDomainClass(rootElement.DomainClassId);
				if (classInfo.IsDerivedFrom(global::SOLMEREN.Tools.Dsl.InterfaceBase.DomainClassId))
				{
					return true;
				}
				if (classInfo.IsDerivedFrom(global::SOLMEREN.Tools.Dsl.ClassBase.DomainClassId))
				{
					return true;
				}
			}
			return base.CanMerge(rootElement, elementGroupPrototype);
		}

		/// <summary>
		/// Relate an incoming element to this element that could not otherwise be merged into this element.
		/// </summary>
		/// <param name="sourceElement">The element to be merged into this element.</param>
		/// <param name="elementGroup">The group containing the source element.</param>
		protected override void MergeRelate(ModelElement sourceElement, ElementGroup elementGroup)
		{
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			
			global::SOLMEREN.Tools.Dsl.Interface interfaceInst = sourceElement as global::SOLMEREN.Tools.Dsl.Interface;
			if (interfaceInst != null)
			{
				this.Interfaces.Add(interfaceInst);
				return;
			}
			global::SOLMEREN.Tools.Dsl.Class classInst = sourceElement as global::SOLMEREN.Tools.Dsl.Class;
			if (classInst != null)
			{
				this.Classes.Add(classInst);
				return;
			}
			base.MergeRelate(sourceElement, elementGroup);
		}

		/// <summary>
		/// Disconnect a matching element for the given source element and perform other cleanup on the existing
		/// element or one of its related elements (if appropriate after merge). Elements related to
		/// the source element are not compared.
		/// </summary>
		/// <param name="sourceElement">Element being merged into the model.</param>
		protected override void MergeDisconnect(ModelElement sourceElement)
		{
			if (sourceElement == null)
				throw new ArgumentNullException("sourceElement");
			
			global::SOLMEREN.Tools.Dsl.Interface interfaceInst = sourceElement as global::SOLMEREN.Tools.Dsl.Interface;
			if (interfaceInst != null)
			{
				foreach (global::SOLMEREN.Tools.Dsl.NamespaceHasInterfaces link in global::SOLMEREN.Tools.Dsl.NamespaceHasInterfaces.GetLinks(this, interfaceInst))
				{
					link.Delete(NamespaceHasInterfaces.NamespaceDomainRoleId, NamespaceHasInterfaces.InterfaceDomainRoleId);
				}
				return;
			}
			global::SOLMEREN.Tools.Dsl.Class classInst = sourceElement as global::SOLMEREN.Tools.Dsl.Class;
			if (classInst != null)
			{
				foreach (global::SOLMEREN.Tools.Dsl.NamespaceHasClasses link in global::SOLMEREN.Tools.Dsl.NamespaceHasClasses.GetLinks(this, classInst))
				{
					link.Delete(NamespaceHasClasses.NamespaceDomainRoleId, NamespaceHasClasses.ClassDomainRoleId);
				}
				return;
			}
			base.MergeDisconnect(sourceElement);
		}
		#endregion
	}
	#endregion


	#region StatefulNamespace domain class

	/// <summary>
	/// DomainClass StatefulNamespace.
	/// </summary>
	[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.StatefulNamespace.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.StatefulNamespace.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	[DomainObjectId("7e981f7e-0600-46c8-90fc-785f2e7b9345")]
	public class StatefulNamespace : global::SOLMEREN.Tools.Dsl.Namespace
	{
		#region Constructor, domain class Id

		/// <summary>
		/// StatefulNamespace domain class Id.
		/// </summary>
		public static new readonly Guid DomainClassId = new Guid(0x7e981f7e, 0x0600, 0x46c8, 0x90, 0xfc, 0x78, 0x5f, 0x2e, 0x7b, 0x93, 0x45);

		/// <summary>
		/// StatefulNamespace Constructor.
		/// </summary>
		/// <param name="partition">Partition where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public StatefulNamespace(Partition partition, params PropertyAssignment[] propertyAssignments)
			: base(partition, propertyAssignments)
		{
		}

		/// <summary>
		/// StatefulNamespace Constructor.
		/// </summary>
		/// <param name="store">Store where instance is to be created.</param>
		/// <param name="propertyAssignments">List of domain properties and their corresponding values.</param>
		public StatefulNamespace(Store store, params PropertyAssignment[] propertyAssignments)
			: this((store != null) ? store.DefaultPartition : null, propertyAssignments)
		{
		}
		#endregion
		#region Fields

		private string identifierPropertyStorage = string.Empty;
		#endregion

		#region Properties

		/// <summary>
		/// Identifier domain property Id.
		/// </summary>
		public static readonly Guid IdentifierDomainPropertyId = new Guid(0xad7db53b, 0x1049, 0x4025, 0xb8, 0x63, 0xf0, 0x63, 0x44, 0x8c, 0x71, 0xf0);

		/// <summary>
		/// .
		/// </summary>
		[global::Microsoft.VisualStudio.Modeling.Design.DescriptionResource("SOLMEREN.Tools.Dsl.StatefulNamespace/Identifier.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.Design.DisplayNameResource("SOLMEREN.Tools.Dsl.StatefulNamespace/Identifier.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
		[global::Microsoft.VisualStudio.Modeling.DomainObjectId("ad7db53b-1049-4025-b863-f063448c71f0")]
		public string Identifier
		{
			[global::System.Diagnostics.DebuggerStepThrough]
			get
			{
				return this.identifierPropertyStorage;
			}
			[global::System.Diagnostics.DebuggerStepThrough]
			set
			{
				IdentifierPropertyHandler.Instance.SetValue(this, value);
			}
		}
		#endregion
		#region Customize property storage and handling

		#region Customize Identifier property storage and handling

		/// <summary>
		/// Identifier Value Handler.
		/// </summary>
		internal sealed class IdentifierPropertyHandler : DomainPropertyValueHandler<StatefulNamespace, string>
		{
			private IdentifierPropertyHandler()
			{
			}

			/// <summary>
			/// Handler for Identifier.
			/// </summary>
			public static readonly IdentifierPropertyHandler Instance = new IdentifierPropertyHandler();

			/// <summary>
			/// Identifier DomainProperty Id.
			/// </summary>
			public sealed override Guid DomainPropertyId
			{
				[global::System.Diagnostics.DebuggerStepThrough]
				get
				{
					return global::SOLMEREN.Tools.Dsl.StatefulNamespace.IdentifierDomainPropertyId;
				}
			}

			/// <summary>
			/// Identifier Value Handler.
			/// </summary>
			public sealed override string GetValue(StatefulNamespace element)
			{
				if (element == null)
					throw new ArgumentNullException("element");

				return element.identifierPropertyStorage;
			}

			/// <summary>
			/// Identifier Value Handler.
			/// </summary>
			public sealed override void SetValue(StatefulNamespace element, string newValue)
			{
				if (element == null)
					throw new ArgumentNullException("element");

				string oldValue = GetValue(element);
				if (newValue != oldValue)
				{
					ValueChanging(element, oldValue, newValue);
					
					element.identifierPropertyStorage = newValue;
					
					ValueChanged(element, oldValue, newValue);
				}
			}
		}
		#endregion

		#endregion
	}
	#endregion
}

/*
 * Defines the domain model class that registers this designer's element, relationship, diagram and
 * rule types with the modeling framework and builds their instances on request. CreateElement and
 * CreateElementLink turn a requested Type into a constructor call through static lookup tables
 * that are filled on first use. The reflection methods list the types, domain properties and
 * relationship roles the framework reads. The copy and delete closure filters and the resource
 * manager are built once and cached in static fields, so every instance of this model, in any
 * store, shares them. EnableDiagramRules and DisableDiagramRules switch one fixed set of diagram
 * rule types on or off in a given store.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Resources;
using System.Security.Permissions;
using System.Collections.Generic;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
namespace SOLMEREN.Tools.Dsl
{
		#region SOLMERENToolsDomainModel domain model
	/// <summary>
	/// DomainModel SOLMERENToolsDomainModel
	/// </summary>
	[DomainObjectId("8a1a749d-3692-4f57-95b3-389b40a63666")]
	[DisplayNameResource("SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.DisplayName", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[DescriptionResource("SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.Description", typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel), "SOLMEREN.Tools.GeneratedCode.DomainModelResx")]
	[CLSCompliant(true)]
	public class SOLMERENToolsDomainModel : DomainModel
	{
		/// <summary>
		/// Base name of the resources of this domain model.
		/// </summary>
		public const string ResourceBaseName = "SOLMEREN.Tools.GeneratedCode.DomainModelResx";
		/// <summary>
		/// SOLMERENToolsDomainModel domain model Id.
		/// </summary>
		public static readonly global::System.Guid DomainModelId = new global::System.Guid(0x8a1a749d, 0x3692, 0x4f57, 0x95, 0xb3, 0x38, 0x9b, 0x40, 0xa6, 0x36, 0x66);
		/// <summary>
		/// Maps each creatable domain class type to its case index in CreateElement; it is null
		/// until the first CreateElement call.
		/// </summary>
		private static Dictionary<Type, int> createElementMap;
		/// <summary>
		/// Maps each relationship type to its case index in CreateElementLink; it is null until the
		/// first CreateElementLink call.
		/// </summary>
		private static Dictionary<Type, int> createElementLinkMap;
		/// <summary>
		/// Cache behind SingletonResourceManager, shared by all instances of this domain model.
		/// </summary>
		private static ResourceManager resourceManager;
		/// <summary>
		/// Cache behind CopyClosure; it is static, so one chained filter serves every store that
		/// loads this model.
		/// </summary>
		private static IElementVisitorFilter copyClosure;
		/// <summary>
		/// Cache behind DeleteClosure, holding the chained filter that starts with
		/// SOLMERENToolsDeleteClosure.
		/// </summary>
		private static IElementVisitorFilter removeClosure;
				#region Constructor
		/// <summary>
		/// SOLMERENToolsDomainModel domain model constructor
		/// </summary>
		/// <param name="store">Store in which this domain model will live.</param>
		public SOLMERENToolsDomainModel(Store store) :
			base(store, DomainModelId) {
		}
		#endregion
		#region Domain model reflection
		#region Generated domain model reflection
		/// <summary>
		/// SOLMERENToolsDomainModel domain model GetGeneratedDomainModelTypes implementation
		/// </summary>
		protected sealed override Type[] GetGeneratedDomainModelTypes()
		{
			// Lists the element classes, the relationships, the diagram, shape and connector
			// classes, and the rule types that EnableDiagramRules and DisableDiagramRules toggle.
			// A type that CreateElement or CreateElementLink can build also appears here, so a new
			// type needs an entry both here and in the matching lookup table.
			return new Type[] {
						typeof(Model),
				typeof(Class),
				typeof(Attribute),
				typeof(Comment),
				typeof(ClassOperation),
				typeof(Interface),
				typeof(InterfaceOperation),
				typeof(StatefulClass),
				typeof(StatefulAttribute),
				typeof(Namespace),
				typeof(StatefulNamespace),
				typeof(ClassHasAttributes),
				typeof(ClassHasOperations),
				typeof(ClassHasSubClasses),
				typeof(InterfaceHasOperation),
				typeof(NamespaceHasClasses),
				typeof(NamespaceHasInterfaces),
				typeof(ModelHasNamespaces),
				typeof(InterfaceHasImplementors),
				typeof(ClassHasAssociatedClasses),
				typeof(ModelHasComments),
				typeof(CommentReferencesNamespace),
				typeof(CommentReferencesClass),
				typeof(CommentReferencesInterface),											
				typeof(ClassDiagram),		
				typeof(AssociationConnector),		
				typeof(GeneralizationConnector),		
				typeof(ImplementationConnector),		
				typeof(CommentConnector),		
				typeof(CommentBoxShape),		
				typeof(NamespaceShape),		
				typeof(StatefulNamespaceShape),		
				typeof(ClassShape),		
				typeof(InterfaceShape),		
				typeof(StatefulClassShape),
				typeof(FixUpDiagram),
				typeof(DecoratorPropertyChanged),
				typeof(ConnectorRolePlayerChanged),
				typeof(CompartmentItemAddRule),
				typeof(CompartmentItemDeleteRule),
				typeof(CompartmentItemRolePlayerChangeRule),
				typeof(CompartmentItemRolePlayerPositionChangeRule),
				typeof(CompartmentItemChangeRule),											
			};
		}
		#endregion
		#region Domain properties
		#region GetGeneratedDomainProperties Method
		/// <summary>
		/// SOLMERENToolsDomainModel domain model GetGeneratedDomainProperties implementation
		/// </summary>
		protected sealed override DomainMemberInfo[] GetGeneratedDomainProperties()
		{
			// Each entry ties a domain class to a property name, that property's id and its
			// handler type. Properties of Class, Comment and Interface take their id and handler
			// from ClassBase, CommentBase and InterfaceBase but are registered under the concrete
			// class.
			return new DomainMemberInfo[] {
				new DomainMemberInfo(typeof(Model), "Name", Model.NameDomainPropertyId, typeof(Model.NamePropertyHandler)),
				new DomainMemberInfo(typeof(Class), "Modifier", ClassBase.ModifierDomainPropertyId, typeof(ClassBase.ModifierPropertyHandler)),
				new DomainMemberInfo(typeof(Class), "Abstract", ClassBase.AbstractDomainPropertyId, typeof(ClassBase.AbstractPropertyHandler)),
				new DomainMemberInfo(typeof(Class), "Name", ClassBase.NameDomainPropertyId, typeof(ClassBase.NamePropertyHandler)),
				new DomainMemberInfo(typeof(Class), "Sealed", ClassBase.SealedDomainPropertyId, typeof(ClassBase.SealedPropertyHandler)),
				new DomainMemberInfo(typeof(Attribute), "Type", Attribute.TypeDomainPropertyId, typeof(Attribute.TypePropertyHandler)),
				new DomainMemberInfo(typeof(Attribute), "Modifier", Attribute.ModifierDomainPropertyId, typeof(Attribute.ModifierPropertyHandler)),
				new DomainMemberInfo(typeof(Attribute), "Name", Attribute.NameDomainPropertyId, typeof(Attribute.NamePropertyHandler)),
				new DomainMemberInfo(typeof(Attribute), "Description", Attribute.DescriptionDomainPropertyId, typeof(Attribute.DescriptionPropertyHandler)),
				new DomainMemberInfo(typeof(Comment), "Text", CommentBase.TextDomainPropertyId, typeof(CommentBase.TextPropertyHandler)),
				new DomainMemberInfo(typeof(ClassOperation), "Type", ClassOperation.TypeDomainPropertyId, typeof(ClassOperation.TypePropertyHandler)),
				new DomainMemberInfo(typeof(ClassOperation), "Modifier", ClassOperation.ModifierDomainPropertyId, typeof(ClassOperation.ModifierPropertyHandler)),
				new DomainMemberInfo(typeof(ClassOperation), "Parameters", ClassOperation.ParametersDomainPropertyId, typeof(ClassOperation.ParametersPropertyHandler)),
				new DomainMemberInfo(typeof(ClassOperation), "Name", ClassOperation.NameDomainPropertyId, typeof(ClassOperation.NamePropertyHandler)),
				new DomainMemberInfo(typeof(ClassOperation), "Description", ClassOperation.DescriptionDomainPropertyId, typeof(ClassOperation.DescriptionPropertyHandler)),
				new DomainMemberInfo(typeof(Interface), "Name", InterfaceBase.NameDomainPropertyId, typeof(InterfaceBase.NamePropertyHandler)),
				new DomainMemberInfo(typeof(Interface), "Modifier", InterfaceBase.ModifierDomainPropertyId, typeof(InterfaceBase.ModifierPropertyHandler)),
				new DomainMemberInfo(typeof(InterfaceOperation), "Type", InterfaceOperation.TypeDomainPropertyId, typeof(InterfaceOperation.TypePropertyHandler)),
				new DomainMemberInfo(typeof(InterfaceOperation), "Parameters", InterfaceOperation.ParametersDomainPropertyId, typeof(InterfaceOperation.ParametersPropertyHandler)),
				new DomainMemberInfo(typeof(InterfaceOperation), "Name", InterfaceOperation.NameDomainPropertyId, typeof(InterfaceOperation.NamePropertyHandler)),
				new DomainMemberInfo(typeof(InterfaceOperation), "Description", InterfaceOperation.DescriptionDomainPropertyId, typeof(InterfaceOperation.DescriptionPropertyHandler)),
				new DomainMemberInfo(typeof(StatefulClass), "Identifier", StatefulClass.IdentifierDomainPropertyId, typeof(StatefulClass.IdentifierPropertyHandler)),
				new DomainMemberInfo(typeof(StatefulAttribute), "Identifier", StatefulAttribute.IdentifierDomainPropertyId, typeof(StatefulAttribute.IdentifierPropertyHandler)),
				new DomainMemberInfo(typeof(Namespace), "Name", Namespace.NameDomainPropertyId, typeof(Namespace.NamePropertyHandler)),
				new DomainMemberInfo(typeof(StatefulNamespace), "Identifier", StatefulNamespace.IdentifierDomainPropertyId, typeof(StatefulNamespace.IdentifierPropertyHandler)),
				new DomainMemberInfo(typeof(ClassHasAssociatedClasses), "Name", ClassHasAssociatedClasses.NameDomainPropertyId, typeof(ClassHasAssociatedClasses.NamePropertyHandler)),
			};
		}
		#endregion				
		#endregion
		#region Domain relationships
		#region GetGeneratedDomainRoles Method
		/// <summary>
		/// SOLMERENToolsDomainModel domain model GetGeneratedDomainRoles implementation
		/// </summary>
		protected sealed override DomainRolePlayerInfo[] GetGeneratedDomainRoles()
		{
			// Two entries per relationship, one for each end, giving 26 entries for the 13
			// relationships; the role ids here are the same ones SOLMERENToolsDeleteClosure uses
			// to decide what a delete takes along.
			return new DomainRolePlayerInfo[] {
				new DomainRolePlayerInfo(typeof(ClassHasAttributes), "Class", ClassHasAttributes.ClassDomainRoleId),
				new DomainRolePlayerInfo(typeof(ClassHasAttributes), "Attribute", ClassHasAttributes.AttributeDomainRoleId),
				new DomainRolePlayerInfo(typeof(ClassHasOperations), "Class", ClassHasOperations.ClassDomainRoleId),
				new DomainRolePlayerInfo(typeof(ClassHasOperations), "Operation", ClassHasOperations.OperationDomainRoleId),
				new DomainRolePlayerInfo(typeof(ClassHasSubClasses), "Superclass", ClassHasSubClasses.SuperclassDomainRoleId),
				new DomainRolePlayerInfo(typeof(ClassHasSubClasses), "Subclass", ClassHasSubClasses.SubclassDomainRoleId),
				new DomainRolePlayerInfo(typeof(InterfaceHasOperation), "Interface", InterfaceHasOperation.InterfaceDomainRoleId),
				new DomainRolePlayerInfo(typeof(InterfaceHasOperation), "Operation", InterfaceHasOperation.OperationDomainRoleId),
				new DomainRolePlayerInfo(typeof(NamespaceHasClasses), "Namespace", NamespaceHasClasses.NamespaceDomainRoleId),
				new DomainRolePlayerInfo(typeof(NamespaceHasClasses), "Class", NamespaceHasClasses.ClassDomainRoleId),
				new DomainRolePlayerInfo(typeof(NamespaceHasInterfaces), "Namespace", NamespaceHasInterfaces.NamespaceDomainRoleId),
				new DomainRolePlayerInfo(typeof(NamespaceHasInterfaces), "Interface", NamespaceHasInterfaces.InterfaceDomainRoleId),
				new DomainRolePlayerInfo(typeof(ModelHasNamespaces), "Model", ModelHasNamespaces.ModelDomainRoleId),
				new DomainRolePlayerInfo(typeof(ModelHasNamespaces), "Namespace", ModelHasNamespaces.NamespaceDomainRoleId),
				new DomainRolePlayerInfo(typeof(InterfaceHasImplementors), "Interface", InterfaceHasImplementors.InterfaceDomainRoleId),
				new DomainRolePlayerInfo(typeof(InterfaceHasImplementors), "Class", InterfaceHasImplementors.ClassDomainRoleId),
				new DomainRolePlayerInfo(typeof(ClassHasAssociatedClasses), "SourceClass", ClassHasAssociatedClasses.SourceClassDomainRoleId),
				new DomainRolePlayerInfo(typeof(ClassHasAssociatedClasses), "TargetClass", ClassHasAssociatedClasses.TargetClassDomainRoleId),
				new DomainRolePlayerInfo(typeof(ModelHasComments), "Model", ModelHasComments.ModelDomainRoleId),
				new DomainRolePlayerInfo(typeof(ModelHasComments), "Comment", ModelHasComments.CommentDomainRoleId),
				new DomainRolePlayerInfo(typeof(CommentReferencesNamespace), "Comment", CommentReferencesNamespace.CommentDomainRoleId),
				new DomainRolePlayerInfo(typeof(CommentReferencesNamespace), "Namespace", CommentReferencesNamespace.NamespaceDomainRoleId),
				new DomainRolePlayerInfo(typeof(CommentReferencesClass), "Comment", CommentReferencesClass.CommentDomainRoleId),
				new DomainRolePlayerInfo(typeof(CommentReferencesClass), "Class", CommentReferencesClass.ClassDomainRoleId),
				new DomainRolePlayerInfo(typeof(CommentReferencesInterface), "Comment", CommentReferencesInterface.CommentDomainRoleId),
				new DomainRolePlayerInfo(typeof(CommentReferencesInterface), "Interface", CommentReferencesInterface.InterfaceDomainRoleId),			
			};
		}
		#endregion		
		#endregion
		#region CreateElement methods
		/// <summary>
		/// SOLMERENToolsDomainModel domain model CreateElement implementation
		/// </summary>
		public sealed override ModelElement CreateElement(Partition partition, Type elementType, PropertyAssignment[] propertyAssignments)
		{
			// Checked before the lookup because Dictionary.TryGetValue throws on a null key.
			if (elementType == null) throw new ArgumentNullException("elementType");
			// The table is built on the first call and reused afterward, since the field is
			// static.
			if (createElementMap == null)
			{
				// The capacity of 22 matches the 22 entries added below, indices 0 through 21.
				createElementMap = new Dictionary<Type, int>(22);
				createElementMap.Add(typeof(Model), 0);
				createElementMap.Add(typeof(Class), 1);
				createElementMap.Add(typeof(Attribute), 2);
				createElementMap.Add(typeof(Comment), 3);
				createElementMap.Add(typeof(ClassOperation), 4);
				createElementMap.Add(typeof(Interface), 5);
				createElementMap.Add(typeof(InterfaceOperation), 6);
				createElementMap.Add(typeof(StatefulClass), 7);
				createElementMap.Add(typeof(StatefulAttribute), 8);
				createElementMap.Add(typeof(Namespace), 9);
				createElementMap.Add(typeof(StatefulNamespace), 10);											
				createElementMap.Add(typeof(ClassDiagram), 11);		
				createElementMap.Add(typeof(AssociationConnector), 12);		
				createElementMap.Add(typeof(GeneralizationConnector), 13);		
				createElementMap.Add(typeof(ImplementationConnector), 14);		
				createElementMap.Add(typeof(CommentConnector), 15);		
				createElementMap.Add(typeof(CommentBoxShape), 16);		
				createElementMap.Add(typeof(NamespaceShape), 17);		
				createElementMap.Add(typeof(StatefulNamespaceShape), 18);		
				createElementMap.Add(typeof(ClassShape), 19);		
				createElementMap.Add(typeof(InterfaceShape), 20);		
				createElementMap.Add(typeof(StatefulClassShape), 21);	
			}
			int index;
			// The lookup matches the exact type only, so a subclass of a listed type, or a
			// relationship type such as ClassHasAttributes, ends up in the exception below.
			// Relationships are built through CreateElementLink instead.
			if (!createElementMap.TryGetValue(elementType, out index))
			{
				throw new ArgumentException("elementType is not recognized as a type of domain class which belongs to this domain model.");
			}
			// Each index has to agree with its case. For example, typeof(Comment) maps to 3, and
			// case 3 constructs a Comment with the given partition and property assignments.
			switch (index)
			{
				case 0:
					return new Model(partition, propertyAssignments);					
				case 1:
					return new Class(partition, propertyAssignments);					
				case 2:
					return new Attribute(partition, propertyAssignments);					
				case 3:
					return new Comment(partition, propertyAssignments);					
				case 4:
					return new ClassOperation(partition, propertyAssignments);					
				case 5:
					return new Interface(partition, propertyAssignments);					
				case 6:
					return new InterfaceOperation(partition, propertyAssignments);					
				case 7:
					return new StatefulClass(partition, propertyAssignments);					
				case 8:
					return new StatefulAttribute(partition, propertyAssignments);					
				case 9:
					return new Namespace(partition, propertyAssignments);					
				case 10:
					return new StatefulNamespace(partition, propertyAssignments);											
				case 11:
					return new ClassDiagram(partition, propertyAssignments);		
				case 12:
					return new AssociationConnector(partition, propertyAssignments);		
				case 13:
					return new GeneralizationConnector(partition, propertyAssignments);		
				case 14:
					return new ImplementationConnector(partition, propertyAssignments);		
				case 15:
					return new CommentConnector(partition, propertyAssignments);		
				case 16:
					return new CommentBoxShape(partition, propertyAssignments);		
				case 17:
					return new NamespaceShape(partition, propertyAssignments);		
				case 18:
					return new StatefulNamespaceShape(partition, propertyAssignments);		
				case 19:
					return new ClassShape(partition, propertyAssignments);		
				case 20:
					return new InterfaceShape(partition, propertyAssignments);		
				case 21:
					return new StatefulClassShape(partition, propertyAssignments);	
				default:
					// Reached only if a table entry holds an index with no case; every index added
					// above, 0 to 21, has a matching case.
					return null;
			}
			
		}
		#region Link CreateElement methods
		/// <summary>
		/// SOLMERENToolsDomainModel domain model CreateElementLink implementation
		/// </summary>
		public sealed override ElementLink CreateElementLink(Partition partition, Type elementLinkType, RoleAssignment[] roleAssignments, PropertyAssignment[] propertyAssignments)
		{
			if (elementLinkType == null) throw new ArgumentNullException("elementType");
			// Unlike CreateElement, a null role array is rejected here, because every link
			// constructor below receives it.
			if (roleAssignments == null) throw new ArgumentNullException("roleAssignments");
			// Filled once on first use, like createElementMap, and shared across instances.
			if (createElementLinkMap == null)
			{
				// The capacity of 13 matches the 13 relationship entries, indices 0 through 12.
				createElementLinkMap = new Dictionary<Type, int>(13);
				createElementLinkMap.Add(typeof(ClassHasAttributes), 0);
				createElementLinkMap.Add(typeof(ClassHasOperations), 1);
				createElementLinkMap.Add(typeof(ClassHasSubClasses), 2);
				createElementLinkMap.Add(typeof(InterfaceHasOperation), 3);
				createElementLinkMap.Add(typeof(NamespaceHasClasses), 4);
				createElementLinkMap.Add(typeof(NamespaceHasInterfaces), 5);
				createElementLinkMap.Add(typeof(ModelHasNamespaces), 6);
				createElementLinkMap.Add(typeof(InterfaceHasImplementors), 7);
				createElementLinkMap.Add(typeof(ClassHasAssociatedClasses), 8);
				createElementLinkMap.Add(typeof(ModelHasComments), 9);
				createElementLinkMap.Add(typeof(CommentReferencesNamespace), 10);
				createElementLinkMap.Add(typeof(CommentReferencesClass), 11);
				createElementLinkMap.Add(typeof(CommentReferencesInterface), 12);
					
			}
			int index;
			// An exact-type lookup, as in CreateElement; element classes such as Class are not in
			// this table and raise the exception below.
			if (!createElementLinkMap.TryGetValue(elementLinkType, out index))
			{
				throw new ArgumentException("elementLinkType is not recognized as a type of domain relationship which belongs to this domain model.");
			}
			// For example, typeof(ModelHasComments) maps to 9, so case 9 builds that link from the
			// role and property assignments.
			switch(index)
			{
				case 0:
					return new ClassHasAttributes(partition, roleAssignments, propertyAssignments);
				case 1:
					return new ClassHasOperations(partition, roleAssignments, propertyAssignments);
				case 2:
					return new ClassHasSubClasses(partition, roleAssignments, propertyAssignments);
				case 3:
					return new InterfaceHasOperation(partition, roleAssignments, propertyAssignments);
				case 4:
					return new NamespaceHasClasses(partition, roleAssignments, propertyAssignments);
				case 5:
					return new NamespaceHasInterfaces(partition, roleAssignments, propertyAssignments);
				case 6:
					return new ModelHasNamespaces(partition, roleAssignments, propertyAssignments);
				case 7:
					return new InterfaceHasImplementors(partition, roleAssignments, propertyAssignments);
				case 8:
					return new ClassHasAssociatedClasses(partition, roleAssignments, propertyAssignments);
				case 9:
					return new ModelHasComments(partition, roleAssignments, propertyAssignments);
				case 10:
					return new CommentReferencesNamespace(partition, roleAssignments, propertyAssignments);
				case 11:
					return new CommentReferencesClass(partition, roleAssignments, propertyAssignments);
				case 12:
					return new CommentReferencesInterface(partition, roleAssignments, propertyAssignments);		
				default:
					// Reached only for an index outside 0 to 12, which none of the table entries
					// use.
					return null;
			}			
		}
		#endregion
		#endregion
		#endregion
		#region ResourceManager property
		/// <summary>
		/// Gets the ResourceManager for domain model of type SOLMERENToolsDomainModel.
		/// </summary>
		public override ResourceManager ResourceManager
		{
			[DebuggerStepThrough]
			get
			{
				// The instance property defers to the static singleton, so every instance of the
				// model reads from the same ResourceManager.
				return global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.SingletonResourceManager;
			}
		}
		/// <summary>
		/// Gets the singleton ResourceManager for domain model of type SOLMERENToolsDomainModel.
		/// </summary>
		public static ResourceManager SingletonResourceManager
		{
			[DebuggerStepThrough]
			get
			{
				// Created on first access; later calls return the cached object.
				if (global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.resourceManager == null)
				{
					// The manager looks up resources named by ResourceBaseName in this assembly,
					// the same base name the DisplayNameResource and DescriptionResource
					// attributes on the class refer to.
					global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.resourceManager = new ResourceManager(ResourceBaseName, typeof(global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel).Assembly);
				}
				return global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.resourceManager;
			}
		}
		#endregion
		#region DomainModel Closure
		/// <summary>
		/// Gets closure filter.
		/// </summary>
		public override IElementVisitorFilter GetClosureFilter(ClosureType type, ICollection<ModelElement> rootElements)
		{
			// Only copy and delete closures are customized, and both come from static caches, so
			// rootElements is not consulted for them.
			switch (type)
			{
				case ClosureType.CopyClosure:
					return global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.CopyClosure;
				case ClosureType.DeleteClosure:
					return global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.DeleteClosure;
				default:
					// Any other closure type falls back to the framework's default filter for the
					// given roots.
					return base.GetClosureFilter(type, rootElements);
			}
		}
		/// <summary>
		/// Builds the copy filter on first use and caches it for later calls.
		/// </summary>
		private static IElementVisitorFilter CopyClosure
		{
			get
			{
				if (global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.copyClosure == null)
				{
					ChainingElementVisitorFilter copyFilter = new ChainingElementVisitorFilter();
					// This filter is added before CoreDesignSurfaceCopyClosure, so the chain holds
					// the domain-specific filter first and the design surface filter second.
					copyFilter.AddFilter(new SOLMERENToolsCopyClosure());
					copyFilter.AddFilter(new CoreDesignSurfaceCopyClosure());
					global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.copyClosure = copyFilter;
				}
				return global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.copyClosure;
			}
		}
		/// <summary>
		/// Builds the delete filter on first use and caches it in removeClosure.
		/// </summary>
		private static IElementVisitorFilter DeleteClosure
		{
			get
			{
				if (global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.removeClosure == null)
				{
					ChainingElementVisitorFilter removeFilter = new ChainingElementVisitorFilter();
					// SOLMERENToolsDeleteClosure goes first in the chain. Its Yes answers pull the
					// listed children into a delete, and its DoNotCare answers leave other roles
					// to CoreDesignSurfaceDeleteClosure.
					removeFilter.AddFilter(new SOLMERENToolsDeleteClosure());
					removeFilter.AddFilter(new CoreDesignSurfaceDeleteClosure());
					global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.removeClosure = removeFilter;
				}
				return global::SOLMEREN.Tools.Dsl.SOLMERENToolsDomainModel.removeClosure;
			}
		}		
		#endregion
		#region Custom code methods
		/// <summary>
		/// Adds Diagram Fixup rules to the current store
		/// </summary>
		/// <param name="store">Store to enable diagram fixup rules on.</param>
		public static void EnableDiagramRules(Store store)
		{
			// The store must be given, because its RuleManager is the one whose rules are switched
			// on.
			if (store == null) throw new ArgumentNullException("store");
			// Rules are enabled per store, so enabling them in one store has no effect on another.
			RuleManager ruleManager = store.RuleManager;
			// These eight rule types are the same ones listed at the end of
			// GetGeneratedDomainModelTypes; a new diagram rule needs a line both here and in
			// DisableDiagramRules.
			ruleManager.EnableRule(typeof(global::SOLMEREN.Tools.Dsl.FixUpDiagram));
			ruleManager.EnableRule(typeof(global::SOLMEREN.Tools.Dsl.DecoratorPropertyChanged));
			ruleManager.EnableRule(typeof(global::SOLMEREN.Tools.Dsl.ConnectorRolePlayerChanged));
			ruleManager.EnableRule(typeof(global::SOLMEREN.Tools.Dsl.CompartmentItemAddRule));
			ruleManager.EnableRule(typeof(global::SOLMEREN.Tools.Dsl.CompartmentItemDeleteRule));
			ruleManager.EnableRule(typeof(global::SOLMEREN.Tools.Dsl.CompartmentItemRolePlayerChangeRule));
			ruleManager.EnableRule(typeof(global::SOLMEREN.Tools.Dsl.CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.EnableRule(typeof(global::SOLMEREN.Tools.Dsl.CompartmentItemChangeRule));
    	}
		/// <summary>
		/// Removes Diagram Fixup rules from the current store
		/// </summary>
		/// <param name="store">Store to disable diagram fixup rules on.</param>
		public static void DisableDiagramRules(Store store)
		{
			// The same null check as in EnableDiagramRules, since the store's RuleManager is
			// needed below.
			if (store == null) throw new ArgumentNullException("store");
			RuleManager ruleManager = store.RuleManager;
			// Switches off the same eight rules, in the same order, that EnableDiagramRules
			// switches on, so a call to one undoes a call to the other in that store.
			ruleManager.DisableRule(typeof(global::SOLMEREN.Tools.Dsl.FixUpDiagram));
			ruleManager.DisableRule(typeof(global::SOLMEREN.Tools.Dsl.DecoratorPropertyChanged));
			ruleManager.DisableRule(typeof(global::SOLMEREN.Tools.Dsl.ConnectorRolePlayerChanged));
			ruleManager.DisableRule(typeof(global::SOLMEREN.Tools.Dsl.CompartmentItemAddRule));
			ruleManager.DisableRule(typeof(global::SOLMEREN.Tools.Dsl.CompartmentItemDeleteRule));
			ruleManager.DisableRule(typeof(global::SOLMEREN.Tools.Dsl.CompartmentItemRolePlayerChangeRule));
			ruleManager.DisableRule(typeof(global::SOLMEREN.Tools.Dsl.CompartmentItemRolePlayerPositionChangeRule));
			ruleManager.DisableRule(typeof(global::SOLMEREN.Tools.Dsl.CompartmentItemChangeRule));
		}			
		#endregion
	}	
	#endregion // SOLMERENToolsDomainModel

}

/*
 * Builds the modeling toolbox items for the Tools designer and returns them as a list. The
 * constructor keeps a required service provider, which CreateToolboxItems uses to open a temporary
 * Store with the core design surface and Tools domain models loaded. Inside one transaction, each
 * element tool gets a prototype from CreateElementToolPrototype, while connection tools get no
 * prototype and an extra filter attribute. The transaction is rolled back and the store disposed
 * before the list is returned, so only the item descriptions outlive the call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Design;
using Microsoft.VisualStudio.Modeling.Diagrams;
using System.Drawing;

namespace SOLMEREN.Tools.Dsl
{
	///<summary>
	/// Toolbox helper for the Tools domain model.
	///</summary> 
	public abstract class SOLMERENToolsToolboxHelperBase
	{
		#region Constants
		// Filter strings
		/// <summary>
		/// ToolboxItemFilterAttribute.FilterString for .'SOLMERENTools.1.0'
		/// </summary>
		public const string ToolboxFilterString = @"SOLMERENTools.1.0";
		/// <summary>
		/// ToolboxItemFilterAttribute.FilterString for Element .'Association.1.0'.
		/// </summary>
		public const string AssociationFilterString = @"Association.1.0";
		/// <summary>
		/// ToolboxItemFilterAttribute.FilterString for Element .'Generalization.1.0'.
		/// </summary>
		public const string GeneralizationFilterString = @"Generalization.1.0";
		/// <summary>
		/// ToolboxItemFilterAttribute.FilterString for Element .'CommentsReferenceTypes.1.0'.
		/// </summary>
		public const string CommentsReferenceTypesFilterString = @"CommentsReferenceTypes.1.0";
		#endregion

		#region Member variables
		/// <summary>
		/// Service provider handed in at construction; the constructor guarantees it is never null,
		/// and CreateToolboxItems builds its temporary Store from it.
		/// </summary>
		private IServiceProvider sp;
		#endregion

		#region Constructor
		/// <summary>
		/// Default constructor.
		/// </summary>
		protected SOLMERENToolsToolboxHelperBase(IServiceProvider serviceProvider)
		{
			// Rejecting null here means ServiceProvider and the Store created in
			// CreateToolboxItems can rely on a non-null provider.
			if(serviceProvider == null)
			{
				throw new ArgumentNullException("serviceProvider");
			}
			this.sp = serviceProvider;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Accessor for the service provider for this domain model.
		/// </summary>
		protected IServiceProvider ServiceProvider
		{
			// Returns the provider stored by the constructor, which cannot be null.
			get { return this.sp; }
		}

		/// <summary>
		/// Default value for the toolbox tab name this domain model 
		/// wants to insert its toolbox items into.
		/// </summary>
		public static string DefaultToolboxTabName
		{
			get
			{
				// Looks up the same resource key that CreateToolboxItems passes as the localized
				// tab name of the first ten items, using the current UI culture.
				return SOLMERENToolsDomainModel.SingletonResourceManager.GetString("Class DiagramsToolboxTab", CultureInfo.CurrentUICulture);
			}
		}

		/// <summary>
		/// The number of toolbox items that are inserted into the 
		/// default toolbox tab for this domain model.
		/// </summary>
		public static int DefaultToolboxTabToolboxItemsCount
		{
			// Matches the ten items CreateToolboxItems places in the "Class DiagramsToolboxTab"
			// tab (positions 1 to 10); the three stateful items go to another tab and are not
			// counted here, so this number must change if items are added to or removed from that
			// tab.
			get { return 10; }
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Creates the toolbox items.
		/// </summary>
		public virtual IList<ModelingToolboxItem> CreateToolboxItems()
		{
			#region ToolboxItems
			// Define toolbox items
			List<ModelingToolboxItem> items = new List<ModelingToolboxItem>();
			// A throwaway Store exists only to create sample elements for the prototypes; the
			// using block disposes it before the method returns.
			using(Store store = new Store(ServiceProvider))
			{
				// Both domain models must be loaded before the element factory can create elements
				// from the domain class ids passed to CreateElementToolPrototype.
				store.LoadDomainModels(typeof(CoreDesignSurfaceDomainModel), typeof(SOLMERENToolsDomainModel));
				// Resource manager and culture are fetched once and reused for every name, bitmap,
				// tab name and tooltip lookup below.
				System.Resources.ResourceManager resources = SOLMERENToolsDomainModel.SingletonResourceManager;
				System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.CurrentUICulture;
				// Creating elements changes the store, so it needs an open transaction; the
				// transaction is rolled back at the end rather than committed.
				using(Transaction trans = store.TransactionManager.BeginTransaction("CreateToolboxItems"))
				{
					// Arguments are, in order: item id, position in the tab, localized display
					// name, bitmap, tab id, localized tab name, F1 help keyword, localized
					// tooltip, element prototype and filters. The Require filter on
					// ToolboxFilterString means the item is only offered to designers that declare
					// that same filter string.
					items.Add(new ModelingToolboxItem("NamespaceToolboxItem", 1, resources.GetString("NamespaceToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("NamespaceToolboxBitmap", cultureInfo)), "Class DiagramsToolboxTab", resources.GetString("Class DiagramsToolboxTab", cultureInfo), "NamespaceF1Keyword", resources.GetString("NamespaceToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, Namespace.DomainClassId), new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) }));

					// Class tool; its prototype is built from ClassBase, so dropping it creates
					// that domain class.
					items.Add(new ModelingToolboxItem("ClassToolboxItem", 2, resources.GetString("ClassToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("ClassToolboxBitmap", cultureInfo)), "Class DiagramsToolboxTab", resources.GetString("Class DiagramsToolboxTab", cultureInfo), "ClassF1Keyword", resources.GetString("ClassToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, ClassBase.DomainClassId), new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) }));

					// Attribute tool with an element prototype and the shared Require filter.
					items.Add(new ModelingToolboxItem("AttributeToolboxItem", 3, resources.GetString("AttributeToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("AttributeToolboxBitmap", cultureInfo)), "Class DiagramsToolboxTab", resources.GetString("Class DiagramsToolboxTab", cultureInfo), "AttributeF1Keyword", resources.GetString("AttributeToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, Attribute.DomainClassId), new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) }));

					// Class operation tool, built in the same way as the preceding element tools.
					items.Add(new ModelingToolboxItem("ClassOperationToolboxItem", 4, resources.GetString("ClassOperationToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("ClassOperationToolboxBitmap", cultureInfo)), "Class DiagramsToolboxTab", resources.GetString("Class DiagramsToolboxTab", cultureInfo), "ClassOperationF1Keyword", resources.GetString("ClassOperationToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, ClassOperation.DomainClassId), new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) }));

					// Interface tool; its prototype comes from InterfaceBase.
					items.Add(new ModelingToolboxItem("InterfaceToolboxItem", 5, resources.GetString("InterfaceToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("InterfaceToolboxBitmap", cultureInfo)), "Class DiagramsToolboxTab", resources.GetString("Class DiagramsToolboxTab", cultureInfo), "InterfaceF1Keyword", resources.GetString("InterfaceToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, InterfaceBase.DomainClassId), new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) }));

					// Interface operation tool with an element prototype and the shared Require
					// filter.
					items.Add(new ModelingToolboxItem("InterfaceOperationToolboxItem", 6, resources.GetString("InterfaceOperationToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("InterfaceOperationToolboxBitmap", cultureInfo)), "Class DiagramsToolboxTab", resources.GetString("Class DiagramsToolboxTab", cultureInfo), "InterfaceOperationF1Keyword", resources.GetString("InterfaceOperationToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, InterfaceOperation.DomainClassId), new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) }));

					// Connection tool: the prototype is null, so no element is dropped. Besides
					// the Require filter it carries a second filter with AssociationFilterString,
					// built with the one-argument constructor, which gives the filter type Allow.
					items.Add(new ModelingToolboxItem("AssociationToolboxItem", 7, resources.GetString("AssociationToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("AssociationToolboxBitmap", cultureInfo)), "Class DiagramsToolboxTab", resources.GetString("Class DiagramsToolboxTab", cultureInfo), "AssociationF1Keyword", resources.GetString("AssociationToolboxTooltip", cultureInfo), null, 
							new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(AssociationFilterString) }));

					// Same connection-tool shape as the association item, distinguished by
					// GeneralizationFilterString.
					items.Add(new ModelingToolboxItem("GeneralizationToolboxItem", 8, resources.GetString("GeneralizationToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("GeneralizationToolboxBitmap", cultureInfo)), "Class DiagramsToolboxTab", resources.GetString("Class DiagramsToolboxTab", cultureInfo), "GeneralizationF1Keyword", resources.GetString("GeneralizationToolboxTooltip", cultureInfo), null, 
							new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(GeneralizationFilterString) }));

					// Comment tool; unlike the reference tool that follows, it has an element
					// prototype built from CommentBase.
					items.Add(new ModelingToolboxItem("CommentToolboxItem", 9, resources.GetString("CommentToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("CommentToolboxBitmap", cultureInfo)), "Class DiagramsToolboxTab", resources.GetString("Class DiagramsToolboxTab", cultureInfo), "CommentF1Keyword", resources.GetString("CommentToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, CommentBase.DomainClassId), new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) }));

					// Tenth and last item of the class diagram tab; a connection tool identified
					// by CommentsReferenceTypesFilterString.
					items.Add(new ModelingToolboxItem("CommentsReferenceTypesToolboxItem", 10, resources.GetString("CommentsReferenceTypesToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("CommentsReferenceTypesToolboxBitmap", cultureInfo)), "Class DiagramsToolboxTab", resources.GetString("Class DiagramsToolboxTab", cultureInfo), "CommentsReferenceTypesF1Keyword", resources.GetString("CommentsReferenceTypesToolboxTooltip", cultureInfo), null, 
							new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require), new ToolboxItemFilterAttribute(CommentsReferenceTypesFilterString) }));

					// Positions restart at 1 because this item and the next two go to a separate
					// tab, "SOLMEREN ToolsToolboxTab", with its own localized name.
					items.Add(new ModelingToolboxItem("StatefulNamespaceToolboxItem", 1, resources.GetString("StatefulNamespaceToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("StatefulNamespaceToolboxBitmap", cultureInfo)), "SOLMEREN ToolsToolboxTab", resources.GetString("SOLMEREN ToolsToolboxTab", cultureInfo), "StatefulNamespaceF1Keyword", resources.GetString("StatefulNamespaceToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, StatefulNamespace.DomainClassId), new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) }));

					// Second item of the separate tab, with a StatefulClass element prototype.
					items.Add(new ModelingToolboxItem("StatefulClassToolboxItem", 2, resources.GetString("StatefulClassToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("StatefulClassToolboxBitmap", cultureInfo)), "SOLMEREN ToolsToolboxTab", resources.GetString("SOLMEREN ToolsToolboxTab", cultureInfo), "StatefulClassF1Keyword", resources.GetString("StatefulClassToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, StatefulClass.DomainClassId), new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) }));

					// Third and final item of the separate tab, with a StatefulAttribute element
					// prototype.
					items.Add(new ModelingToolboxItem("StatefulAttributeToolboxItem", 3, resources.GetString("StatefulAttributeToolboxItem", cultureInfo), (System.Drawing.Bitmap)ImageHelper.GetImage(resources.GetObject("StatefulAttributeToolboxBitmap", cultureInfo)), "SOLMEREN ToolsToolboxTab", resources.GetString("SOLMEREN ToolsToolboxTab", cultureInfo), "StatefulComponentF1Keyword", resources.GetString("StatefulAttributeToolboxTooltip", cultureInfo),
							CreateElementToolPrototype(store, StatefulAttribute.DomainClassId), new ToolboxItemFilterAttribute[] { new ToolboxItemFilterAttribute(ToolboxFilterString, ToolboxItemFilterType.Require) }));

					// Rolling back undoes every element created while building prototypes, so
					// nothing is committed to the temporary store before it is disposed.
					trans.Rollback();
				}
			}
			#endregion
			// Returns thirteen items: ten for the class diagram tab and three for the separate
			// tab.
			return items;
		}
		#endregion

		#region Private/Helper methods
		/// <summary>
		/// Creates the element prototype for the given domain class.
		/// </summary>
		protected virtual ElementGroupPrototype CreateElementToolPrototype(Store store, Guid domainClassId)
		{
			// The factory creates an element of whatever class the id names; the id must belong to
			// a domain model already loaded into the store, such as those loaded in
			// CreateToolboxItems.
			ModelElement element = store.ElementFactory.CreateElement(domainClassId);
			// Collects the new element in a group tied to the store's default partition, which is
			// where the factory created it.
			ElementGroup group = new ElementGroup(store.DefaultPartition);
			// Adds the element to the group, with true marking it as a root of the group.
			group.AddGraph(element, true);
			// Turns the group into the prototype that a toolbox item carries and that is used to
			// create the element when the tool is dropped.
			return group.CreatePrototype();
		}		
		#endregion
	}

	/// <summary>
	/// Toolbox helper for the Tools domain model.
	/// </summary>
	public class SOLMERENToolsToolboxHelper : SOLMERENToolsToolboxHelperBase
	{
		/// <summary>
		/// Constructs a new SOLMERENToolsToolboxHelper.
		/// </summary>
		public SOLMERENToolsToolboxHelper(IServiceProvider serviceProvider)
			: base(serviceProvider)
		{
		}
	}
}

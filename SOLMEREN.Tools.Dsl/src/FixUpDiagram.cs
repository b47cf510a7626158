/*
 * After an element or link is added and the top-level transaction commits, finds the model element
 * whose shapes should contain the new one and hands both to Diagram.FixUpDiagram, which creates
 * the presentation beneath it. Links are placed under the nearest diagram or swimlane that
 * encloses both endpoint shapes. Classes and interfaces go under their namespace, and comments,
 * namespaces and stateful namespaces go under the model root. Any element whose parent resolves to
 * null gets no shape.
 */
#pragma warning disable 1591

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;
using Diagrams = global::Microsoft.VisualStudio.Modeling.Diagrams;

namespace SOLMEREN.Tools.Dsl
{
	[RuleOn(typeof(StatefulNamespace), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(InterfaceHasImplementors), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassHasAssociatedClasses), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(CommentReferencesNamespace), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Class), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassHasSubClasses), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(StatefulClass), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(CommentReferencesInterface), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(CommentReferencesClass), FireTime = TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(Interface), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(Comment), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	[RuleOn(typeof(Namespace), FireTime = TimeToFire.TopLevelCommit, Priority = 300020, InitiallyDisabled = true)]
	internal sealed class FixUpDiagram : AddRule
	{
		/// <summary>
		/// This method is called when an element is added to the
		/// model.&#160; If the new element is a relationship,
		/// then the element will be positioned so that it is linked
		/// to elements that have been placed in visible locations.
		/// </summary>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			if (e == null)
			{
				throw new System.ArgumentNullException("e");
			}
			ModelElement element = e.ModelElement;
			// Since the rule fires only at top-level commit, an element added and then deleted in
			// the same transaction is skipped here.
			if (element.IsDeleted)
			{
				return;
			}

			ModelElement parent;

			// Links are tested first, so a relationship is always placed by its endpoints and
			// never by the type branches below.
			if (element is ElementLink)
			{
				parent = GetParentForRelationship((ElementLink)element);
			}
#region applyAdditionalFixups
			else if (element is global::SOLMEREN.Tools.Dsl.StatefulNamespace)
			{
				// A StatefulNamespace is passed where a Namespace is expected and is tested before
				// the Namespace branch; both branches resolve to the model root.
				parent = GetParentForStatefulNamespace(((global::SOLMEREN.Tools.Dsl.StatefulNamespace)element));
			}
			else if (element is global::SOLMEREN.Tools.Dsl.Interface)
			{
				parent = GetParentForInterface(((global::SOLMEREN.Tools.Dsl.Interface)element));
			}
			else if (element is global::SOLMEREN.Tools.Dsl.Comment)
			{
				parent = GetParentForComment(((global::SOLMEREN.Tools.Dsl.Comment)element));
			}
			else if (element is global::SOLMEREN.Tools.Dsl.Namespace)
			{
				parent = GetParentForNamespace(((global::SOLMEREN.Tools.Dsl.Namespace)element));
			}
			else if (element is global::SOLMEREN.Tools.Dsl.Class)
			{
				parent = GetParentForClass(((global::SOLMEREN.Tools.Dsl.Class)element));
			}
#endregion
			else
			{
				// Types with no branch here get no parent, so no shape is created for them.
				parent = null;
			}
			if (parent != null)
			{
				Diagrams.Diagram.FixUpDiagram(parent, element);
			}
		}

#region AdditionalFixupMethods
		/// <summary>
		/// Get the parent for this element. The parent
		/// is the model root.
		/// </summary>
		public static SOLMEREN.Tools.Dsl.Model GetParentForComment(SOLMEREN.Tools.Dsl.Comment root)
		{
			// A comment not yet attached to a model yields null, so ElementAdded creates no shape
			// for it.
			SOLMEREN.Tools.Dsl.Model modelParent = root.Model;
			if (modelParent != null)
			{
				return modelParent;
			}
			return null;
		}

		/// <summary>
		/// Get the parent for this element. The parent
		/// is the model root.
		/// </summary>
		public static SOLMEREN.Tools.Dsl.Model GetParentForNamespace(SOLMEREN.Tools.Dsl.Namespace root)
		{
			SOLMEREN.Tools.Dsl.Model modelParent = root.Model;
			if (modelParent != null)
			{
				return modelParent;
			}
			return null;
		}

		/// <summary>
		/// Get the parent for this element. The parent
		/// is the model root.
		/// </summary>
		public static SOLMEREN.Tools.Dsl.Model GetParentForStatefulNamespace(SOLMEREN.Tools.Dsl.Namespace root)
		{
			SOLMEREN.Tools.Dsl.Model modelParent = root.Model;
			if (modelParent != null)
			{
				return modelParent;
			}
			return null;
		}
#endregion
		/// <summary>
		/// Returns the model element behind the innermost diagram or swimlane that contains the
		/// shapes of both ends of a binary link, or null when either end has no shape.
		/// </summary>
		private static ModelElement GetParentForRelationship(ElementLink elementLink)
		{
#region ModelRelationship
			System.Collections.ObjectModel.ReadOnlyCollection<ModelElement> linkedElements = elementLink.LinkedElements;
			// Only links with exactly two role players are placed; any other count returns null.
			if (linkedElements.Count == 2)
			{
				// Get the diagram shapes for the linked elements
				ShapeElement sourceShapeElement = linkedElements[0] as ShapeElement;
				ShapeElement targetShapeElement = linkedElements[1] as ShapeElement;
				
				if (sourceShapeElement == null)
				{
					// When an endpoint is a model element rather than a shape, its first
					// ShapeElement presentation is used; any further presentations are ignored.
					foreach (PresentationElement pel in PresentationViewsSubject.GetPresentation(linkedElements[0]))
					{
						ShapeElement shape = pel as ShapeElement;
						if (shape != null)
						{
							sourceShapeElement = shape;
							break;
						}
					}
				}
				if (targetShapeElement == null)
				{
					foreach (PresentationElement pel in PresentationViewsSubject.GetPresentation(linkedElements[1]))
					{
						ShapeElement shape = pel as ShapeElement;
						if (shape != null)
						{
							targetShapeElement = shape;
							break;
						}
					}
				}

				if (sourceShapeElement == null || targetShapeElement == null)
				{
					// Debug.Fail reports only in debug builds; in either build the link gets no
					// shape.
					System.Diagnostics.Debug.Fail("Unable to find source and/or target shape for view fixup.");
					return null;
				}

				// Find a diagram shape that contains both
				// the source and target shapes
				ShapeElement commonParent = sourceShapeElement.ParentShape;
				// For each ancestor of the source shape, the target's ancestor chain is searched
				// for it, and the first match is the nearest common ancestor. Example: source in
				// swimlane L on diagram D, target directly on D: commonParent starts at L, the
				// target chain D→null never reaches L, so commonParent becomes D, which equals the
				// target's parent and ends the loop.
				while (commonParent != null && commonParent != targetShapeElement.ParentShape)
				{
					ShapeElement shapeParent = targetShapeElement.ParentShape;
					while (shapeParent != null && shapeParent != commonParent)
					{
						shapeParent = shapeParent.ParentShape;
					}
					if (shapeParent == commonParent)
					{
						break;
					}
					commonParent = commonParent.ParentShape;
				}
				// Make sure this is a diagram
				while (commonParent != null && !(commonParent is Diagram || commonParent is SwimlaneShape))
				{
					// A common ancestor that is some other container shape is climbed past until a
					// Diagram or SwimlaneShape is reached.
					commonParent = commonParent.ParentShape;
				}
				System.Diagnostics.Debug.Assert(commonParent != null && commonParent.ModelElement != null, "Unable to find common parent for view fixup.");
				return commonParent.ModelElement;
			}
#endregion
#region DefaultModelRelationship
			return null;
#endregion
		}

		private ModelElement GetParentForClass(Class  classObj)
		{
			// The class's namespace is the parent, so a class without a namespace gets no shape.
			return classObj.Namespace;
		}

		private ModelElement GetParentForInterface(Interface interfaceObj)
		{
			return interfaceObj.Namespace;
		}
	}
}
#pragma warning restore 1591

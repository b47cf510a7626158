#pragma warning disable 1591

using Microsoft.VisualStudio.Modeling;
using Microsoft.VisualStudio.Modeling.Diagrams;

namespace SOLMEREN.Tools.Dsl
{
	[RuleOn(typeof(ClassHasAttributes), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(InterfaceHasOperation), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassHasOperations), FireTime = TimeToFire.TopLevelCommit, InitiallyDisabled = true)]
	internal sealed class CompartmentItemAddRule : AddRule
	{
		/// <summary>
		/// This method is called when an element is added to the
		/// model.&#160; If the new element is related to one or 
		/// more presentation elements that are sub shapes of 
		/// CompartmentShape then we need
		/// to update the size and position of the CompartmentShape
		/// to accomodate the new presentation element.
		/// <para>
		/// Note that we are depending on the proper versioning
		/// setup in the .dsl.
		/// </para>
		/// </summary>
		/// <param name="e">Add event args containing the element in question</param>
		public override void ElementAdded(ElementAddedEventArgs e)
		{
			ElementAdded(e, false);
		}
		
		/// <summary>
		/// This method is called when an element is added to the
		/// model.&#160; If the new element is related to one or 
		/// more presentation elements that are sub shapes of 
		/// CompartmentShape then we need
		/// to update the size and position of the CompartmentShape
		/// to accomodate the new presentation element.
		/// <para>
		/// Note that we are depending on the proper versioning
		/// setup in the .dsl.
		/// </para>
		/// </summary>
		/// <param name="e">Add event args containing the element in question</param>
		/// <param name="repaintOnly">
		/// If true then we simply call Invalidate on the
		/// compartment shape directly. If false then we
		/// initialize the compartment in order to lay it
		/// out from scratch again. The difference between the
		/// two is performance. Layout is more expensive than
		/// repainting.
		/// </param>
		internal static void ElementAdded(ElementAddedEventArgs e, bool repaintOnly)
		{
			if (e == null)
			{
				throw new System.ArgumentNullException("e");
			}
			if (e.ModelElement.IsDeleted)
			{
				return;
			}

			#region applyAdditionalFixups
			if (e.ModelElement is global::SOLMEREN.Tools.Dsl.ClassHasAttributes)
			{
				System.Collections.ICollection wrappers;
				wrappers = GetClassForClassShapeAttributesCompartmentFromLastLink(((global::SOLMEREN.Tools.Dsl.ClassHasAttributes)e.ModelElement));
				UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "AttributesCompartment", repaintOnly);
			}
			if (e.ModelElement is global::SOLMEREN.Tools.Dsl.ClassHasOperations)
			{
				System.Collections.ICollection wrappers;
				wrappers = GetClassForClassShapeOperationsCompartmentFromLastLink(((global::SOLMEREN.Tools.Dsl.ClassHasOperations)e.ModelElement));
				UpdateCompartments(wrappers, typeof(Dsl.ClassShape), "OperationsCompartment", repaintOnly);
			}
			if (e.ModelElement is global::SOLMEREN.Tools.Dsl.InterfaceHasOperation)
			{
				System.Collections.ICollection wrappers;
				wrappers = GetInterfaceForInterfaceShapeOperationsCompartmentFromLastLink(((global::SOLMEREN.Tools.Dsl.InterfaceHasOperation)e.ModelElement));
				UpdateCompartments(wrappers, typeof(Dsl.InterfaceShape), "OperationsCompartment", repaintOnly);
			}
			#endregion
		}

		#region AdditionalFixupMethods
		#region Link Things
				#region ClassHasAttributes
				/// <summary>
		/// Given an ClassHasAttributesInstance then return the Class that contains
		/// the AttributesCompartment to update.
		/// <para>"top-down"</para>
		/// </summary>
		internal static System.Collections.ICollection GetClassForClassShapeAttributesCompartmentFromLastLink(ClassHasAttributes root)
		{
			global::SOLMEREN.Tools.Dsl.Class wrapperItem;
			wrapperItem = root.Class;
			if (null != wrapperItem)
			{
				return new ModelElement[]{wrapperItem};
			}
			else
			{
				return new ModelElement[]{};
			}
		}
		/// <summary>
		/// Given an Attribute then return the Class that contains
		/// the AttributesCompartment to update.
		/// <para>"top-down"</para>
		/// </summary>
		internal static System.Collections.ICollection GetClassForClassShapeAttributesCompartment(Attribute root)
		{
			global::SOLMEREN.Tools.Dsl.Class wrapperItem;
			wrapperItem = root.Class;
			if (null != wrapperItem)
			{
				return new ModelElement[]{wrapperItem};
			}
			else
			{
				return new ModelElement[]{};
			}
		}
		#endregion
		#region ClassHasOperations
		/// <summary>
		/// Given an ClassHasOperationsInstance then return the Class that contains
		/// the OperationsCompartment to update.
		/// <para>"top-down"</para>
		/// </summary>
		internal static System.Collections.ICollection GetClassForClassShapeOperationsCompartmentFromLastLink(ClassHasOperations root)
		{
			global::SOLMEREN.Tools.Dsl.Class wrapperItem;
			wrapperItem = root.Class;
			if (null != wrapperItem)
			{
				return new ModelElement[]{wrapperItem};
			}
			else
			{
				return new ModelElement[]{};
			}
		}
		/// <summary>
		/// Given an ClassOperation then return the Class that contains
		/// the OperationsCompartment to update.
		/// <para>"top-down"</para>
		/// </summary>
		internal static System.Collections.ICollection GetClassForClassShapeOperationsCompartment(ClassOperation root)
		{
			global::SOLMEREN.Tools.Dsl.Class wrapperItem;
			wrapperItem = root.Class;
			if (null != wrapperItem)
			{
				return new ModelElement[]{wrapperItem};
			}
			else
			{
				return new ModelElement[]{};
			}
		}
		#endregion
		#region InterfaceHasOperation
		/// <summary>
		/// Given an InterfaceHasOperationInstance then return the Interface that contains
		/// the OperationsCompartment to update.
		/// <para>"top-down"</para>
		/// </summary>
		internal static System.Collections.ICollection GetInterfaceForInterfaceShapeOperationsCompartmentFromLastLink(InterfaceHasOperation root)
		{
			global::SOLMEREN.Tools.Dsl.Interface wrapperItem;
			wrapperItem = root.Interface;
			if (null != wrapperItem)
			{
				return new ModelElement[]{wrapperItem};
			}
			else
			{
				return new ModelElement[]{};
			}
		}
		/// <summary>
		/// Given an InterfaceOperation then return the Interface that contains
		/// the OperationsCompartment to update.
		/// <para>"top-down"</para>
		/// </summary>
		internal static System.Collections.ICollection GetInterfaceForInterfaceShapeOperationsCompartment(InterfaceOperation root)
		{
			global::SOLMEREN.Tools.Dsl.Interface wrapperItem;
			wrapperItem = root.Interface;
			if (null != wrapperItem)
			{
				return new ModelElement[]{wrapperItem};
			}
			else
			{
				return new ModelElement[]{};
			}
		}
		#endregion
		#endregion
		#endregion

		/// <summary>
		/// Updates all of the specified compartment shapes based
		/// upon the provided notifyee.
		/// </summary>
		/// <param name="elements">Collection of ModelElements to update</param>
		/// <param name="shapeType">Type of CompartmentShape to update</param>
		/// <param name="compartmentName">Name of compartment to update</param>
		/// <param name="repaintOnly">If true then repaint the existing shape. If false then relayout the existing shape.</param>
		internal static void UpdateCompartments(System.Collections.IEnumerable elements, System.Type shapeType, string compartmentName, bool repaintOnly)
		{
			foreach (ModelElement element in elements)
			{
				LinkedElementCollection<PresentationElement> presentationElements = PresentationViewsSubject.GetPresentation(element);
				foreach (PresentationElement pel in presentationElements)
				{
					CompartmentShape compartment = pel as CompartmentShape;
					if (compartment != null && shapeType.IsAssignableFrom(compartment.GetType()))
					{
						if (repaintOnly)
						{
							compartment.Invalidate();
						}
						else
						{
							CompartmentMapping[] maps = compartment.GetCompartmentMappings();
							for (int i = 0; i < maps.Length; ++i)
							{
								CompartmentMapping map = maps[i];
								if (map.CompartmentId == compartmentName)
								{
									map.InitializeCompartmentShape(compartment);
									break;
								}
							}
						}
					}
				}
			}
		}
	}
}
#pragma warning restore 1591

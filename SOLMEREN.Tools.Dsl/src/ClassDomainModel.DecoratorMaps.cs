namespace SOLMEREN.Tools.Dsl
{
	using System;
	using Microsoft.VisualStudio.Modeling.Diagrams;

	public partial class ClassDiagram
	{
	#region Fields

		private static System.ComponentModel.ToolboxItemFilterAttribute[] toolboxFilters = new System.ComponentModel.ToolboxItemFilterAttribute[]{new System.ComponentModel.ToolboxItemFilterAttribute("SOLMERENTools.1.0", System.ComponentModel.ToolboxItemFilterType.Require)};
	#endregion

		internal static class ClassShapeDecoratorMap
		{
			/// <summary>
			/// Decorators for the 'ClassShape'
			/// </summary>
			/// <param name="sender">The ShapeElement</param>
			/// <param name="e">Event arguments.</param>
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedPropertyInfo = new AssociatedPropertyInfo(SOLMEREN.Tools.Dsl.ClassBase.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "Name").AssociateValueWith(shape.Store, associatedPropertyInfo);
			}
		}
		internal static class StatefulClassShapeDecoratorMap
		{
			/// <summary>
			/// Decorators for the 'StatefulClassShape'
			/// </summary>
			/// <param name="sender">The ShapeElement</param>
			/// <param name="e">Event arguments.</param>
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ClassShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
			}
		}
		internal static class InterfaceShapeDecoratorMap
		{
			/// <summary>
			/// Decorators for the 'InterfaceShape'
			/// </summary>
			/// <param name="sender">The ShapeElement</param>
			/// <param name="e">Event arguments.</param>
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedPropertyInfo = new AssociatedPropertyInfo(SOLMEREN.Tools.Dsl.InterfaceBase.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "Name").AssociateValueWith(shape.Store, associatedPropertyInfo);
			}
		}
		internal static class CommentBoxShapeDecoratorMap
		{
			/// <summary>
			/// Decorators for the 'CommentBoxShape'
			/// </summary>
			/// <param name="sender">The ShapeElement</param>
			/// <param name="e">Event arguments.</param>
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedPropertyInfo = new AssociatedPropertyInfo(SOLMEREN.Tools.Dsl.CommentBase.TextDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "Comment").AssociateValueWith(shape.Store, associatedPropertyInfo);
			}
		}
		internal static class NamespaceShapeDecoratorMap
		{
			/// <summary>
			/// Decorators for the 'NamespaceShape'
			/// </summary>
			/// <param name="sender">The ShapeElement</param>
			/// <param name="e">Event arguments.</param>
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedPropertyInfo = new AssociatedPropertyInfo(SOLMEREN.Tools.Dsl.Namespace.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "Name").AssociateValueWith(shape.Store, associatedPropertyInfo);
			}
		}
		internal static class StatefulNamespaceShapeDecoratorMap
		{
			/// <summary>
			/// Decorators for the 'StatefulNamespaceShape'
			/// </summary>
			/// <param name="sender">The ShapeElement</param>
			/// <param name="e">Event arguments.</param>
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				NamespaceShapeDecoratorMap.OnDecoratorsInitialized(sender, e);
			}
		}
		internal static class AssociationConnectorDecoratorMap
		{
			/// <summary>
			/// Decorators for the 'AssociationConnector'
			/// </summary>
			/// <param name="sender">The ShapeElement</param>
			/// <param name="e">Event arguments.</param>
			public static void OnDecoratorsInitialized(object sender, EventArgs e)
			{
				ShapeElement shape = (ShapeElement)sender;
				AssociatedPropertyInfo associatedPropertyInfo = new AssociatedPropertyInfo(SOLMEREN.Tools.Dsl.ClassHasAssociatedClasses.NameDomainPropertyId);
				ShapeElement.FindDecorator(shape.Decorators, "Name").AssociateValueWith(shape.Store, associatedPropertyInfo);
			}
		}

	}
}

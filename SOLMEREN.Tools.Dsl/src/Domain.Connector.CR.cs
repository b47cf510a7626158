using System;
using Microsoft.VisualStudio.Modeling;

namespace SOLMEREN.Tools.Dsl
{
	/// <summary>
	/// ConnectorRolePlayerChanged class for RolePlayer changed rules.
	/// </summary>
	[RuleOn(typeof(CommentReferencesNamespace), FireTime=TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(InterfaceHasImplementors), FireTime=TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(CommentReferencesInterface), FireTime=TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassHasAssociatedClasses), FireTime=TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(ClassHasSubClasses), FireTime=TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	[RuleOn(typeof(CommentReferencesClass), FireTime=TimeToFire.TopLevelCommit, Priority = 300100, InitiallyDisabled = true)]
	internal sealed class ConnectorRolePlayerChanged : RolePlayerChangeRule
	{
		/// <summary>
		/// This method is called after a rolePlayer change occurs on the "ElementLink" domain relationship in the "Class Diagram" domain model in order to fix up the containment
		/// of the connector when the player changes for the rolePlayer.
		/// </summary>
		/// <param name="e">Event args.</param>
		public override void RolePlayerChanged(RolePlayerChangedEventArgs e)
		{
			if (e == null)
			{
				throw new ArgumentNullException("e");
			}
			foreach (Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject viewSubject in Microsoft.VisualStudio.Modeling.Diagrams.PresentationViewsSubject.GetLinksToPresentation(e.ElementLink))
			{
				Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape connectorShape = viewSubject.Presentation as Microsoft.VisualStudio.Modeling.Diagrams.BinaryLinkShape;
				if (connectorShape != null)
				{
					ClassDiagram classDiagram = connectorShape.Diagram as ClassDiagram;
					if (classDiagram != null)
					{
						if (e.NewRolePlayer != null)
						{
							// Fix the Connector's parent.
							Microsoft.VisualStudio.Modeling.Diagrams.NodeShape fromShape;
							Microsoft.VisualStudio.Modeling.Diagrams.NodeShape toShape;
							classDiagram.GetSourceAndTargetForConnector(connectorShape, out fromShape, out toShape);
							if (null != fromShape && null != toShape)
							{
								if (!Object.Equals(fromShape, connectorShape.FromShape))
								{
									connectorShape.FromShape = fromShape;
								}
								if (!Object.Equals(connectorShape.ToShape, toShape))
								{
									connectorShape.ToShape = toShape;
								}
							}
							else
							{
								connectorShape.Delete();
							}
						}
						else
						{
							connectorShape.Delete();
						}
					}
				}
			}
		}
	}
}

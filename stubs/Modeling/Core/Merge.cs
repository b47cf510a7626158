// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// element groups and their prototypes (toolbox items, merge), and the walker with visitor filters used by closures.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>The class id and property values of one element of a prototype.</summary>
	public abstract class ProtoElementBase
	{
		protected ProtoElementBase(Guid domainClassId, Guid elementId)
		{
			this.DomainClassId = domainClassId;
			this.ElementId = elementId;
			this.PropertyValues = new Dictionary<Guid, object>();
		}
		public Guid DomainClassId { get; private set; }
		public Guid ElementId { get; private set; }
		public IDictionary<Guid, object> PropertyValues { get; private set; }
		/// <summary>The ids of a link's source and target players; null for an element.</summary>
		public Guid[] RolePlayerIds { get; protected set; }
	}

	/// <summary>
	/// Unlike the SDK, which keeps links in a separate ProtoLink class, this stub keeps a link as a
	/// ProtoElement whose RolePlayerIds hold the ids of its source and target players, taken from
	/// the link's two roles.
	/// </summary>
	public class ProtoElement : ProtoElementBase
	{
		public ProtoElement(ModelElement element)
			: base(element.GetDomainClass().Id, element.Id)
		{
			foreach (DomainPropertyInfo property in element.GetDomainClass().AllDomainProperties)
				this.PropertyValues[property.Id] = property.GetValue(element);
			ElementLink link = element as ElementLink;
			if (link != null) this.RolePlayerIds = new Guid[] { link.roles[0].Id, link.roles[1].Id };
		}
	}

	/// <summary>Elements gathered to be copied or used as a tool: roots and the elements they embed.</summary>
	public class ElementGroup
	{
		private readonly List<ModelElement> elements = new List<ModelElement>();
		private readonly List<ModelElement> roots = new List<ModelElement>();

		public ElementGroup(Partition partition)
		{
			if (partition == null) throw new ArgumentNullException("partition");
			this.Partition = partition;
		}

		public ElementGroup(Store store) : this(store.DefaultPartition) { }

		public Partition Partition { get; private set; }
		public ReadOnlyCollection<ModelElement> Elements { get { return this.elements.AsReadOnly(); } }
		public ReadOnlyCollection<ModelElement> RootElements { get { return this.roots.AsReadOnly(); } }

		public void Add(ModelElement element)
		{
			if (element != null && !this.elements.Contains(element)) this.elements.Add(element);
		}

		/// <summary>Adds the element, the elements it embeds (and their embedding links), and marks it a root when asked.</summary>
		public void AddGraph(ModelElement element, bool isRoot)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (isRoot && !this.roots.Contains(element)) this.roots.Add(element);
			Stack<ModelElement> todo = new Stack<ModelElement>();
			todo.Push(element);
			while (todo.Count > 0)
			{
				ModelElement current = todo.Pop();
				if (this.elements.Contains(current)) continue;
				this.elements.Add(current);
				foreach (ElementLink link in current.linksPlayed)
				{
					if (link.relationship != null && link.relationship.IsEmbedding && link.roles[0] == current && link.roles[1] != null)
					{
						this.Add(link);
						todo.Push(link.roles[1]);
					}
				}
			}
		}

		public ElementGroupPrototype CreatePrototype()
		{
			return new ElementGroupPrototype(this);
		}
	}

	/// <summary>A snapshot of an element group: what a tool creates or a paste merges.</summary>
	public class ElementGroupPrototype
	{
		private readonly List<ProtoElement> protoElements = new List<ProtoElement>();
		private readonly List<ProtoElement> rootProtoElements = new List<ProtoElement>();

		public ElementGroupPrototype(ElementGroup group)
		{
			if (group == null) throw new ArgumentNullException("group");
			foreach (ModelElement element in group.Elements)
			{
				ProtoElement proto = new ProtoElement(element);
				this.protoElements.Add(proto);
				if (group.RootElements.Contains(element)) this.rootProtoElements.Add(proto);
			}
		}

		public ReadOnlyCollection<ProtoElement> ProtoElements { get { return this.protoElements.AsReadOnly(); } }
		public ReadOnlyCollection<ProtoElement> RootProtoElements { get { return this.rootProtoElements.AsReadOnly(); } }
	}

	public enum VisitorFilterResult { DoNotCare, Yes, Never }

	/// <summary>Decides which links and role players a walk (copy, delete closure) follows.</summary>
	public interface IElementVisitorFilter
	{
		VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship);
		VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer);
	}

	/// <summary>Asks its filters in turn: Never wins, then Yes, else DoNotCare.</summary>
	public class ChainingElementVisitorFilter : IElementVisitorFilter
	{
		private readonly List<IElementVisitorFilter> filters = new List<IElementVisitorFilter>();

		public void AddFilter(IElementVisitorFilter filter)
		{
			if (filter == null) throw new ArgumentNullException("filter");
			this.filters.Add(filter);
		}

		public virtual VisitorFilterResult ShouldVisitRelationship(ElementWalker walker, ModelElement sourceElement, DomainRoleInfo sourceRoleInfo, DomainRelationshipInfo domainRelationshipInfo, ElementLink targetRelationship)
		{
			return Combine(f => f.ShouldVisitRelationship(walker, sourceElement, sourceRoleInfo, domainRelationshipInfo, targetRelationship));
		}

		public virtual VisitorFilterResult ShouldVisitRolePlayer(ElementWalker walker, ModelElement sourceElement, ElementLink elementLink, DomainRoleInfo targetDomainRole, ModelElement targetRolePlayer)
		{
			return Combine(f => f.ShouldVisitRolePlayer(walker, sourceElement, elementLink, targetDomainRole, targetRolePlayer));
		}

		private VisitorFilterResult Combine(Func<IElementVisitorFilter, VisitorFilterResult> ask)
		{
			VisitorFilterResult result = VisitorFilterResult.DoNotCare;
			foreach (IElementVisitorFilter filter in this.filters)
			{
				VisitorFilterResult answer = ask(filter);
				if (answer == VisitorFilterResult.Never) return answer;
				if (answer == VisitorFilterResult.Yes) result = answer;
			}
			return result;
		}
	}

	/// <summary>Walks from root elements through the links and role players the filter accepts.</summary>
	public class ElementWalker
	{
		private readonly IElementVisitorFilter filter;
		private readonly List<ModelElement> visited = new List<ModelElement>();

		public ElementWalker(IElementVisitorFilter filter)
		{
			if (filter == null) throw new ArgumentNullException("filter");
			this.filter = filter;
		}

		public ReadOnlyCollection<ModelElement> Visited { get { return this.visited.AsReadOnly(); } }

		public void DoVisitElements(IEnumerable<ModelElement> rootElements)
		{
			Stack<ModelElement> todo = new Stack<ModelElement>(rootElements);
			HashSet<ModelElement> seen = new HashSet<ModelElement>();
			while (todo.Count > 0)
			{
				ModelElement element = todo.Pop();
				if (!seen.Add(element)) continue;
				this.visited.Add(element);
				foreach (ElementLink link in element.linksPlayed.ToArray())
				{
					if (link.relationship == null) continue;
					DomainRoleInfo sourceRole = link.relationship.DomainRoles[link.roles[0] == element ? 0 : 1];
					if (this.filter.ShouldVisitRelationship(this, element, sourceRole, link.relationship, link) != VisitorFilterResult.Yes) continue;
					todo.Push(link);
					DomainRoleInfo targetRole = sourceRole.OppositeDomainRole;
					ModelElement target = link.roles[targetRole.Index];
					if (target != null && this.filter.ShouldVisitRolePlayer(this, element, link, targetRole, target) == VisitorFilterResult.Yes)
						todo.Push(target);
				}
			}
		}
	}
}

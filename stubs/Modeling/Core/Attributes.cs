// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// the attributes that generated domain classes, relationships, roles and rules carry. The store reads them by reflection.
using System;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Id of a domain class, relationship, role, property or domain model.</summary>
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
	public sealed class DomainObjectIdAttribute : Attribute
	{
		public DomainObjectIdAttribute(string id) { this.Id = new Guid(id); }
		public Guid Id { get; private set; }
	}

	/// <summary>Marks an ElementLink subclass as a domain relationship.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public sealed class DomainRelationshipAttribute : Attribute
	{
		public bool IsEmbedding { get; set; }
		public bool AllowsDuplicates { get; set; }
	}

	public enum DomainRoleOrder { Source = 0, Target = 1 }

	public enum Multiplicity { ZeroOne, One, ZeroMany, OneMany }

	/// <summary>Marks a role property of a relationship class.</summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
	public sealed class DomainRoleAttribute : Attribute
	{
		public DomainRoleAttribute(DomainRoleOrder order) { this.Order = order; this.Multiplicity = Multiplicity.ZeroMany; }
		public DomainRoleOrder Order { get; private set; }
		public string PropertyName { get; set; }
		public string PropertyDisplayNameKey { get; set; }
		public Multiplicity Multiplicity { get; set; }
		public bool PropagatesDelete { get; set; }
		public bool PropagatesCopy { get; set; }
	}

	/// <summary>Marks the domain property that names an element.</summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
	public sealed class ElementNameAttribute : Attribute
	{
	}

	public enum TimeToFire { TopLevelCommit, LocalCommit, Inline }

	/// <summary>Binds a rule class to the domain class whose changes it handles.</summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
	public sealed class RuleOnAttribute : Attribute
	{
		public RuleOnAttribute(Type typeRuleOn) { this.TypeRuleOn = typeRuleOn; this.FireTime = TimeToFire.TopLevelCommit; }
		public Type TypeRuleOn { get; private set; }
		public TimeToFire FireTime { get; set; }
		public int Priority { get; set; }
		public bool InitiallyDisabled { get; set; }
	}
}

// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// domain metadata (classes, relationships, roles, properties) read by reflection from the types that each DomainModel lists.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;

namespace Microsoft.VisualStudio.Modeling
{
	/// <summary>Common part of all domain metadata.</summary>
	public abstract class DomainObjectInfo
	{
		internal DomainObjectInfo(DomainModelInfo domainModel, Guid id, string name)
		{
			this.DomainModel = domainModel;
			this.Id = id;
			this.Name = name;
		}
		public Guid Id { get; private set; }
		public string Name { get; private set; }
		/// <summary>
		/// In this stub the display name is always the plain Name. The SDK gives a localized
		/// display name read from the domain model's resources.
		/// </summary>
		public virtual string DisplayName { get { return this.Name; } }
		public DomainModelInfo DomainModel { get; private set; }
		public override string ToString() { return this.Name; }
	}

	/// <summary>Metadata of a loaded domain model.</summary>
	public sealed class DomainModelInfo : DomainObjectInfo
	{
		internal DomainModelInfo(Guid id, string name) : base(null, id, name) { }
		public new DomainModelInfo DomainModel { get { return this; } }
	}

	/// <summary>Metadata of a domain class.</summary>
	public class DomainClassInfo : DomainObjectInfo
	{
		internal readonly List<DomainClassInfo> localDescendants = new List<DomainClassInfo>();
		internal readonly List<DomainPropertyInfo> localProperties = new List<DomainPropertyInfo>();
		internal readonly List<DomainRoleInfo> localRolesPlayed = new List<DomainRoleInfo>();

		internal DomainClassInfo(DomainModelInfo domainModel, Guid id, Type implementationClass)
			: base(domainModel, id, implementationClass.Name)
		{
			this.ImplementationClass = implementationClass;
		}

		public Type ImplementationClass { get; private set; }
		public DomainClassInfo BaseDomainClass { get; internal set; }

		/// <summary>Every class that derives from this one, directly or not (not this class itself).</summary>
		public ReadOnlyCollection<DomainClassInfo> AllDescendants
		{
			get
			{
				List<DomainClassInfo> all = new List<DomainClassInfo>();
				Stack<DomainClassInfo> todo = new Stack<DomainClassInfo>(this.localDescendants);
				while (todo.Count > 0)
				{
					DomainClassInfo c = todo.Pop();
					all.Add(c);
					foreach (DomainClassInfo d in c.localDescendants) todo.Push(d);
				}
				return all.AsReadOnly();
			}
		}

		public ReadOnlyCollection<DomainPropertyInfo> LocalDomainProperties { get { return this.localProperties.AsReadOnly(); } }

		public ReadOnlyCollection<DomainPropertyInfo> AllDomainProperties
		{
			get
			{
				List<DomainPropertyInfo> all = new List<DomainPropertyInfo>();
				for (DomainClassInfo c = this; c != null; c = c.BaseDomainClass) all.InsertRange(0, c.localProperties);
				return all.AsReadOnly();
			}
		}

		public ReadOnlyCollection<DomainRoleInfo> AllDomainRolesPlayed
		{
			get
			{
				List<DomainRoleInfo> all = new List<DomainRoleInfo>();
				for (DomainClassInfo c = this; c != null; c = c.BaseDomainClass) all.AddRange(c.localRolesPlayed);
				return all.AsReadOnly();
			}
		}

		/// <summary>The property marked [ElementName], if any.</summary>
		public DomainPropertyInfo NameDomainProperty
		{
			get
			{
				foreach (DomainPropertyInfo p in this.AllDomainProperties)
					if (p.IsElementName) return p;
				return null;
			}
		}

		public bool IsDerivedFrom(Guid domainClassId)
		{
			for (DomainClassInfo c = this; c != null; c = c.BaseDomainClass)
				if (c.Id == domainClassId) return true;
			return false;
		}

		public bool IsDerivedFrom(DomainClassInfo domainClass)
		{
			return domainClass != null && this.IsDerivedFrom(domainClass.Id);
		}

		public DomainPropertyInfo FindDomainProperty(string name, bool includeBase)
		{
			foreach (DomainPropertyInfo p in includeBase ? this.AllDomainProperties : this.LocalDomainProperties)
				if (p.Name == name) return p;
			return null;
		}

		public static bool HasNameProperty(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			return element.GetDomainClass().NameDomainProperty != null;
		}

		/// <summary>Gives the element a name made of its class name and the first number no other element of the class uses.</summary>
		public static void SetUniqueName(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			DomainClassInfo info = element.GetDomainClass();
			DomainPropertyInfo nameProperty = info.NameDomainProperty;
			if (nameProperty == null) throw new InvalidOperationException("The element's class has no name property.");
			HashSet<string> used = new HashSet<string>(StringComparer.Ordinal);
			foreach (ModelElement other in element.Store.ElementDirectory.FindElements(info.Id, true))
				if (other != element) used.Add(nameProperty.GetValue(other) as string ?? string.Empty);
			for (int i = 1; ; i++)
			{
				string candidate = info.Name + i.ToString(CultureInfo.InvariantCulture);
				if (!used.Contains(candidate)) { nameProperty.SetValue(element, candidate); return; }
			}
		}

		/// <summary>The element that embeds the given one (the source of its embedding link), or null when none does.</summary>
		public static ModelElement FindEmbeddingElement(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			return FindParent(element);
		}

		private static ModelElement FindParent(ModelElement element)
		{
			ElementLink asLink = element as ElementLink;
			if (asLink != null)
			{
				// A link belongs to the source player of an embedding or reference relationship.
				return asLink.LinkedElements.Count > 0 ? asLink.LinkedElements[0] : null;
			}
			foreach (ElementLink link in element.linksPlayed)
			{
				DomainRelationshipInfo rel = link.relationship;
				if (rel != null && rel.IsEmbedding && link.roles[1] == element && link.roles[0] != null) return link.roles[0];
			}
			return null;
		}
	}

	/// <summary>Metadata of a domain relationship.</summary>
	public sealed class DomainRelationshipInfo : DomainClassInfo
	{
		internal readonly DomainRoleInfo[] roles = new DomainRoleInfo[2];

		internal DomainRelationshipInfo(DomainModelInfo domainModel, Guid id, Type implementationClass, bool isEmbedding, bool allowsDuplicates)
			: base(domainModel, id, implementationClass)
		{
			this.IsEmbedding = isEmbedding;
			this.AllowsDuplicates = allowsDuplicates;
		}

		public bool IsEmbedding { get; private set; }
		public bool AllowsDuplicates { get; private set; }

		/// <summary>Source role then target role (inherited from the base relationship when the class declares none).</summary>
		public ReadOnlyCollection<DomainRoleInfo> DomainRoles
		{
			get
			{
				for (DomainClassInfo c = this; c != null; c = c.BaseDomainClass)
				{
					DomainRelationshipInfo r = c as DomainRelationshipInfo;
					if (r != null && r.roles[0] != null) return Array.AsReadOnly(r.roles);
				}
				return Array.AsReadOnly(new DomainRoleInfo[0]);
			}
		}
	}

	/// <summary>Metadata of a domain property, with get and set by element.</summary>
	public sealed class DomainPropertyInfo : DomainObjectInfo
	{
		private readonly DomainPropertyValueHandler handler;
		private readonly PropertyInfo property;

		internal DomainPropertyInfo(DomainClassInfo domainClass, Guid id, PropertyInfo property, DomainPropertyValueHandler handler, bool isElementName)
			: base(domainClass.DomainModel, id, property.Name)
		{
			this.DomainClass = domainClass;
			this.property = property;
			this.handler = handler;
			this.IsElementName = isElementName;
		}

		public DomainClassInfo DomainClass { get; private set; }
		public Type PropertyType { get { return this.property.PropertyType; } }
		public PropertyInfo PropertyInfo { get { return this.property; } }
		public bool IsElementName { get; private set; }

		public object GetValue(ModelElement element)
		{
			if (element == null) throw new ArgumentNullException("element");
			// A property with no value handler is read here through reflection on its CLR
			// property. In the SDK, every domain property is read and written through its handler.
			return this.handler != null ? this.handler.GetValueAsObject(element) : this.property.GetValue(element, null);
		}

		public void SetValue(ModelElement element, object value)
		{
			if (element == null) throw new ArgumentNullException("element");
			if (this.handler != null) this.handler.SetValueAsObject(element, value);
			else this.property.SetValue(element, value, null);
		}
	}

	/// <summary>Metadata of one end of a relationship, and the static API that reads and writes links by role id.</summary>
	public sealed class DomainRoleInfo : DomainObjectInfo
	{
		internal DomainRoleInfo(DomainRelationshipInfo relationship, Guid id, PropertyInfo property, DomainRoleAttribute attribute)
			: base(relationship.DomainModel, id, property.Name)
		{
			this.DomainRelationship = relationship;
			this.RolePlayerType = property.PropertyType;
			this.IsSource = attribute.Order == DomainRoleOrder.Source;
			this.PropertyName = attribute.PropertyName;
			this.Multiplicity = attribute.Multiplicity;
			this.PropagatesDelete = attribute.PropagatesDelete;
			this.PropagatesCopy = attribute.PropagatesCopy;
		}

		internal Type RolePlayerType { get; private set; }
		public DomainRelationshipInfo DomainRelationship { get; private set; }
		public DomainClassInfo RolePlayer { get; internal set; }
		public bool IsSource { get; private set; }
		public string PropertyName { get; private set; }
		public Multiplicity Multiplicity { get; private set; }
		public bool PropagatesDelete { get; private set; }
		public bool PropagatesCopy { get; private set; }
		public bool IsMany { get { return this.Multiplicity == Multiplicity.ZeroMany || this.Multiplicity == Multiplicity.OneMany; } }
		public bool IsEmbedding { get { return this.DomainRelationship.IsEmbedding && this.IsSource; } }
		internal int Index { get { return this.IsSource ? 0 : 1; } }

		public DomainRoleInfo OppositeDomainRole
		{
			get { return this.DomainRelationship.roles[this.IsSource ? 1 : 0]; }
		}

		/// <summary>The links of this role's relationship (or a derived one) in which the element plays this role.</summary>
		public ReadOnlyCollection<ElementLink> GetElementLinks(ModelElement rolePlayer)
		{
			if (rolePlayer == null) throw new ArgumentNullException("rolePlayer");
			List<ElementLink> result = new List<ElementLink>();
			foreach (ElementLink link in rolePlayer.linksPlayed)
				if (!link.IsDeleted && link.PlaysRole(this, rolePlayer)) result.Add(link);
			return result.AsReadOnly();
		}

		public ReadOnlyCollection<ModelElement> GetLinkedElements(ModelElement rolePlayer)
		{
			List<ModelElement> result = new List<ModelElement>();
			foreach (ElementLink link in this.GetElementLinks(rolePlayer))
			{
				ModelElement other = link.roles[this.OppositeDomainRole.Index];
				if (other != null) result.Add(other);
			}
			return result.AsReadOnly();
		}

		public ModelElement GetRolePlayer(ElementLink link)
		{
			if (link == null) throw new ArgumentNullException("link");
			return link.roles[this.Index];
		}

		internal static DomainRoleInfo Find(ModelElement element, Guid domainRoleId)
		{
			if (element == null) throw new ArgumentNullException("element");
			return element.Store.DomainDataDirectory.GetDomainRole(domainRoleId);
		}

		public static ModelElement GetRolePlayer(ElementLink link, Guid domainRoleId)
		{
			return Find(link, domainRoleId).GetRolePlayer(link);
		}

		public static void SetRolePlayer(ElementLink link, Guid domainRoleId, ModelElement rolePlayer)
		{
			DomainRoleInfo role = Find(link, domainRoleId);
			link.Store.SetRolePlayer(link, role, rolePlayer);
		}

		/// <summary>Leaves the role for the moniker resolver, which sets the player once the whole file is read.</summary>
		public static void SetRolePlayerMoniker(ElementLink link, Guid domainRoleId, Moniker moniker)
		{
			if (link == null) throw new ArgumentNullException("link");
			if (moniker == null) throw new ArgumentNullException("moniker");
			DomainRoleInfo role = Find(link, domainRoleId);
			moniker.AddReference(link, role);
		}

		public static ReadOnlyCollection<T> GetElementLinks<T>(ModelElement element, Guid domainRoleId) where T : ElementLink
		{
			List<T> result = new List<T>();
			foreach (ElementLink link in Find(element, domainRoleId).GetElementLinks(element))
			{
				T typed = link as T;
				if (typed != null) result.Add(typed);
			}
			return result.AsReadOnly();
		}

		public static ModelElement GetLinkedElement(ModelElement element, Guid domainRoleId)
		{
			ReadOnlyCollection<ModelElement> linked = Find(element, domainRoleId).GetLinkedElements(element);
			return linked.Count > 0 ? linked[0] : null;
		}

		/// <summary>Sets the one element linked to <paramref name="element"/> through the role: moves, adds or deletes the link.</summary>
		public static void SetLinkedElement(ModelElement element, Guid domainRoleId, ModelElement linkedElement)
		{
			DomainRoleInfo role = Find(element, domainRoleId);
			ReadOnlyCollection<ElementLink> links = role.GetElementLinks(element);
			if (linkedElement == null)
			{
				foreach (ElementLink link in links) link.Delete();
				return;
			}
			if (links.Count > 0)
			{
				if (links[0].roles[role.OppositeDomainRole.Index] != linkedElement)
					element.Store.SetRolePlayer(links[0], role.OppositeDomainRole, linkedElement);
				for (int i = 1; i < links.Count; i++) links[i].Delete();
				return;
			}
			element.Store.CreateLink(element.Partition, role, element, linkedElement);
		}
	}

	/// <summary>A generated domain property entry: owning class, name, id and value handler type.</summary>
	public sealed class DomainMemberInfo
	{
		public DomainMemberInfo(Type implementationClass, string name, Guid id, Type handlerType)
		{
			this.ImplementationClass = implementationClass;
			this.Name = name;
			this.Id = id;
			this.HandlerType = handlerType;
		}
		public Type ImplementationClass { get; private set; }
		public string Name { get; private set; }
		public Guid Id { get; private set; }
		public Type HandlerType { get; private set; }
	}

	/// <summary>A generated domain role entry: relationship class, role property name and role id.</summary>
	public sealed class DomainRolePlayerInfo
	{
		public DomainRolePlayerInfo(Type implementationClass, string propertyName, Guid id)
		{
			this.ImplementationClass = implementationClass;
			this.PropertyName = propertyName;
			this.Id = id;
		}
		public Type ImplementationClass { get; private set; }
		public string PropertyName { get; private set; }
		public Guid Id { get; private set; }
	}

	/// <summary>All metadata of the domain models loaded in one store.</summary>
	public sealed class DomainDataDirectory
	{
		private readonly Dictionary<Guid, DomainClassInfo> classes = new Dictionary<Guid, DomainClassInfo>();
		private readonly Dictionary<Type, DomainClassInfo> classesByType = new Dictionary<Type, DomainClassInfo>();
		private readonly Dictionary<Guid, DomainRoleInfo> roles = new Dictionary<Guid, DomainRoleInfo>();
		private readonly Dictionary<Guid, DomainPropertyInfo> properties = new Dictionary<Guid, DomainPropertyInfo>();
		private readonly List<DomainModelInfo> models = new List<DomainModelInfo>();

		internal DomainDataDirectory() { }

		public ReadOnlyCollection<DomainModelInfo> DomainModels { get { return this.models.AsReadOnly(); } }
		public ICollection<DomainClassInfo> DomainClasses { get { return this.classes.Values; } }

		public DomainClassInfo FindDomainClass(Guid domainClassId)
		{
			DomainClassInfo info;
			return this.classes.TryGetValue(domainClassId, out info) ? info : null;
		}

		public DomainClassInfo GetDomainClass(Guid domainClassId)
		{
			DomainClassInfo info = this.FindDomainClass(domainClassId);
			if (info == null) throw new DomainDataNotFoundException(domainClassId);
			return info;
		}

		/// <summary>The class registered for the type, or for its nearest registered base type.</summary>
		public DomainClassInfo FindDomainClass(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				DomainClassInfo info;
				if (this.classesByType.TryGetValue(t, out info)) return info;
			}
			return null;
		}

		public DomainClassInfo GetDomainClass(Type type)
		{
			DomainClassInfo info = this.FindDomainClass(type);
			if (info == null) throw new DomainDataNotFoundException(type.FullName);
			return info;
		}

		public DomainRelationshipInfo FindDomainRelationship(Guid id) { return this.FindDomainClass(id) as DomainRelationshipInfo; }

		public DomainRelationshipInfo GetDomainRelationship(Guid id)
		{
			DomainRelationshipInfo info = this.FindDomainRelationship(id);
			if (info == null) throw new DomainDataNotFoundException(id);
			return info;
		}

		public DomainRoleInfo FindDomainRole(Guid id)
		{
			DomainRoleInfo info;
			return this.roles.TryGetValue(id, out info) ? info : null;
		}

		public DomainRoleInfo GetDomainRole(Guid id)
		{
			DomainRoleInfo info = this.FindDomainRole(id);
			if (info == null) throw new DomainDataNotFoundException(id);
			return info;
		}

		public DomainPropertyInfo FindDomainProperty(Guid id)
		{
			DomainPropertyInfo info;
			return this.properties.TryGetValue(id, out info) ? info : null;
		}

		public DomainPropertyInfo GetDomainProperty(Guid id)
		{
			DomainPropertyInfo info = this.FindDomainProperty(id);
			if (info == null) throw new DomainDataNotFoundException(id);
			return info;
		}

		/// <summary>The domain class id of a type: its own [DomainObjectId], or else that of its nearest base type that has one.</summary>
		public static Guid GetDomainClassId(Type type)
		{
			for (Type t = type; t != null; t = t.BaseType)
			{
				object[] ids = t.GetCustomAttributes(typeof(DomainObjectIdAttribute), false);
				if (ids.Length > 0) return ((DomainObjectIdAttribute)ids[0]).Id;
			}
			return Guid.Empty;
		}

		/// <summary>
		/// The SDK builds this metadata from the lists that the domain model's generated methods
		/// return. Here classes and rules come from the model's type list, and the properties and
		/// roles are found by reflection on attributes.
		/// </summary>
		internal void Register(DomainModel domainModel, RuleManager ruleManager)
		{
			Type modelType = domainModel.GetType();
			DomainModelInfo modelInfo = new DomainModelInfo(domainModel.Id, modelType.Name);
			domainModel.DomainModelInfo = modelInfo;
			this.models.Add(modelInfo);
			List<DomainClassInfo> added = new List<DomainClassInfo>();
			foreach (Type type in domainModel.GetDomainModelTypes())
			{
				if (typeof(Rule).IsAssignableFrom(type))
				{
					ruleManager.RegisterRule(type);
					continue;
				}
				if (!typeof(ModelElement).IsAssignableFrom(type) || this.classesByType.ContainsKey(type)) continue;
				Guid id = GetDomainClassId(type);
				if (id == Guid.Empty) throw new InvalidOperationException("No DomainObjectId for " + type.FullName);
				DomainClassInfo info;
				if (typeof(ElementLink).IsAssignableFrom(type))
				{
					DomainRelationshipAttribute rel = (DomainRelationshipAttribute)Attribute.GetCustomAttribute(type, typeof(DomainRelationshipAttribute), false);
					info = new DomainRelationshipInfo(modelInfo, id, type, rel != null && rel.IsEmbedding, rel != null && rel.AllowsDuplicates);
				}
				else
				{
					info = new DomainClassInfo(modelInfo, id, type);
				}
				this.classes[id] = info;
				this.classesByType[type] = info;
				added.Add(info);
			}
			// Bases first for every class (a model may derive from classes of another model).
			foreach (DomainClassInfo info in this.classes.Values) info.localDescendants.Clear();
			foreach (DomainClassInfo info in this.classes.Values)
			{
				info.BaseDomainClass = info.ImplementationClass.BaseType == null ? null : this.FindDomainClass(info.ImplementationClass.BaseType);
				if (info.BaseDomainClass != null) info.BaseDomainClass.localDescendants.Add(info);
			}
			foreach (DomainClassInfo info in added) this.ReadMembers(info, domainModel);
			foreach (DomainRoleInfo role in this.roles.Values)
			{
				if (role.RolePlayer == null)
				{
					role.RolePlayer = this.FindDomainClass(role.RolePlayerType);
					if (role.RolePlayer != null) role.RolePlayer.localRolesPlayed.Add(role);
				}
			}
		}

		/// <summary>Reads the properties and roles declared on the class and on its unregistered (abstract *Base) ancestors.</summary>
		private void ReadMembers(DomainClassInfo info, DomainModel domainModel)
		{
			Dictionary<Guid, Type> handlerTypes = new Dictionary<Guid, Type>();
			foreach (DomainMemberInfo member in domainModel.GetDomainProperties()) handlerTypes[member.Id] = member.HandlerType;
			for (Type t = info.ImplementationClass; t != null && t != typeof(ModelElement); t = t.BaseType)
			{
				if (t != info.ImplementationClass && this.classesByType.ContainsKey(t)) break;
				foreach (PropertyInfo property in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					DomainObjectIdAttribute idAttribute = (DomainObjectIdAttribute)Attribute.GetCustomAttribute(property, typeof(DomainObjectIdAttribute), false);
					if (idAttribute == null) continue;
					DomainRoleAttribute roleAttribute = (DomainRoleAttribute)Attribute.GetCustomAttribute(property, typeof(DomainRoleAttribute), false);
					DomainRelationshipInfo relationship = info as DomainRelationshipInfo;
					if (roleAttribute != null && relationship != null)
					{
						DomainRoleInfo role = new DomainRoleInfo(relationship, idAttribute.Id, property, roleAttribute);
						relationship.roles[role.Index] = role;
						this.roles[role.Id] = role;
						continue;
					}
					if (this.properties.ContainsKey(idAttribute.Id)) continue;
					Type handlerType;
					if (!handlerTypes.TryGetValue(idAttribute.Id, out handlerType))
						handlerType = t.GetNestedType(property.Name + "PropertyHandler", BindingFlags.Public | BindingFlags.NonPublic);
					DomainPropertyValueHandler handler = null;
					if (handlerType != null)
					{
						FieldInfo instance = handlerType.GetField("Instance", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
						if (instance != null) handler = instance.GetValue(null) as DomainPropertyValueHandler;
					}
					bool isName = Attribute.IsDefined(property, typeof(ElementNameAttribute), false);
					DomainPropertyInfo propertyInfo = new DomainPropertyInfo(info, idAttribute.Id, property, handler, isName);
					info.localProperties.Add(propertyInfo);
					this.properties[propertyInfo.Id] = propertyInfo;
				}
			}
		}
	}

	/// <summary>Thrown when an id names no loaded domain metadata.</summary>
	[Serializable]
	public class DomainDataNotFoundException : Exception
	{
		public DomainDataNotFoundException(Guid id) : base("No domain metadata with id " + id.ToString("D", CultureInfo.InvariantCulture)) { }
		public DomainDataNotFoundException(string name) : base("No domain metadata for " + name) { }
	}
}

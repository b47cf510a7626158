// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// transactions with rollback, rules bound by RuleOn and fired at the top-level commit, and the store's events.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.VisualStudio.Modeling
{
	#region Event arguments

	/// <summary>One change of the store, handed to rules and events.</summary>
	public abstract class StoreEventArgs : EventArgs
	{
		internal abstract ModelElement Subject { get; }
	}

	public class ElementAddedEventArgs : StoreEventArgs
	{
		public ElementAddedEventArgs(ModelElement element) { this.ModelElement = element; }
		public ModelElement ModelElement { get; private set; }
		public DomainClassInfo DomainClass { get { return this.ModelElement.GetDomainClass(); } }
		internal override ModelElement Subject { get { return this.ModelElement; } }
	}

	public class ElementDeletedEventArgs : StoreEventArgs
	{
		public ElementDeletedEventArgs(ModelElement element) { this.ModelElement = element; this.DomainClass = element.GetDomainClass(); }
		public ModelElement ModelElement { get; private set; }
		public DomainClassInfo DomainClass { get; private set; }
		internal override ModelElement Subject { get { return this.ModelElement; } }
	}

	public class ElementPropertyChangedEventArgs : StoreEventArgs
	{
		public ElementPropertyChangedEventArgs(ModelElement element, DomainPropertyInfo property, object oldValue, object newValue)
		{
			this.ModelElement = element;
			this.DomainProperty = property;
			this.OldValue = oldValue;
			this.NewValue = newValue;
		}
		public ModelElement ModelElement { get; private set; }
		public DomainPropertyInfo DomainProperty { get; private set; }
		public object OldValue { get; private set; }
		public object NewValue { get; private set; }
		internal override ModelElement Subject { get { return this.ModelElement; } }
	}

	public class RolePlayerChangedEventArgs : StoreEventArgs
	{
		public RolePlayerChangedEventArgs(ElementLink link, DomainRoleInfo role, ModelElement oldRolePlayer, ModelElement newRolePlayer)
		{
			this.ElementLink = link;
			this.DomainRole = role;
			this.OldRolePlayer = oldRolePlayer;
			this.NewRolePlayer = newRolePlayer;
		}
		public ElementLink ElementLink { get; private set; }
		public DomainRoleInfo DomainRole { get; private set; }
		public DomainRelationshipInfo DomainRelationship { get { return this.ElementLink.GetDomainRelationship(); } }
		public ModelElement OldRolePlayer { get; private set; }
		public ModelElement NewRolePlayer { get; private set; }
		internal override ModelElement Subject { get { return this.ElementLink; } }
	}

	public class RolePlayerOrderChangedEventArgs : StoreEventArgs
	{
		public RolePlayerOrderChangedEventArgs(ModelElement sourceElement, DomainRoleInfo sourceRole, ElementLink link, int oldOrdinal, int newOrdinal)
		{
			this.SourceElement = sourceElement;
			this.SourceDomainRole = sourceRole;
			this.ElementLink = link;
			this.OldOrdinal = oldOrdinal;
			this.NewOrdinal = newOrdinal;
		}
		public ModelElement SourceElement { get; private set; }
		public DomainRoleInfo SourceDomainRole { get; private set; }
		public DomainRoleInfo CounterpartDomainRole { get { return this.SourceDomainRole.OppositeDomainRole; } }
		public ModelElement CounterpartRolePlayer { get { return this.ElementLink.roles[this.CounterpartDomainRole.Index]; } }
		public DomainRelationshipInfo DomainRelationship { get { return this.ElementLink.GetDomainRelationship(); } }
		public ElementLink ElementLink { get; private set; }
		public int OldOrdinal { get; private set; }
		public int NewOrdinal { get; private set; }
		internal override ModelElement Subject { get { return this.ElementLink; } }
	}

	#endregion

	#region Rules

	/// <summary>Base of all rules; the store creates one instance per rule class.</summary>
	public abstract class Rule
	{
		public bool IsEnabled { get; set; }
		public TimeToFire FireTime { get; set; }
		public int Priority { get; set; }
	}

	public abstract class AddRule : Rule
	{
		public virtual void ElementAdded(ElementAddedEventArgs e) { }
	}

	public abstract class DeleteRule : Rule
	{
		public virtual void ElementDeleted(ElementDeletedEventArgs e) { }
	}

	public abstract class ChangeRule : Rule
	{
		public virtual void ElementPropertyChanged(ElementPropertyChangedEventArgs e) { }
	}

	public abstract class RolePlayerChangeRule : Rule
	{
		public virtual void RolePlayerChanged(RolePlayerChangedEventArgs e) { }
	}

	public abstract class RolePlayerPositionChangeRule : Rule
	{
		public virtual void RolePlayerPositionChanged(RolePlayerOrderChangedEventArgs e) { }
	}

	/// <summary>Keeps the rules of the loaded domain models, enables and disables them, and fires the ones that match a change.</summary>
	public class RuleManager
	{
		private sealed class Binding
		{
			public Rule Rule;
			public Type On;
			public TimeToFire FireTime;
			public int Priority;
		}

		private readonly List<Binding> bindings = new List<Binding>();
		private readonly Dictionary<Type, Rule> rules = new Dictionary<Type, Rule>();

		internal RuleManager(Store store) { }

		internal void RegisterRule(Type ruleType)
		{
			if (this.rules.ContainsKey(ruleType) || ruleType.IsAbstract) return;
			Rule rule = (Rule)Activator.CreateInstance(ruleType, true);
			bool enabled = true;
			foreach (RuleOnAttribute on in ruleType.GetCustomAttributes(typeof(RuleOnAttribute), false))
			{
				if (on.InitiallyDisabled) enabled = false;
				rule.FireTime = on.FireTime;
				rule.Priority = on.Priority;
				this.bindings.Add(new Binding { Rule = rule, On = on.TypeRuleOn, FireTime = on.FireTime, Priority = on.Priority });
			}
			rule.IsEnabled = enabled;
			this.rules.Add(ruleType, rule);
		}

		public void EnableRule(Type ruleType)
		{
			Rule rule;
			if (ruleType != null && this.rules.TryGetValue(ruleType, out rule)) rule.IsEnabled = true;
		}

		public void DisableRule(Type ruleType)
		{
			Rule rule;
			if (ruleType != null && this.rules.TryGetValue(ruleType, out rule)) rule.IsEnabled = false;
		}

		internal void FireInline(StoreEventArgs change) { this.Fire(change, true); }

		internal void Fire(StoreEventArgs change) { this.Fire(change, false); }

		/// <summary>Each enabled rule whose RuleOn type matches the changed element's type fires once, lowest priority value first.</summary>
		private void Fire(StoreEventArgs change, bool inline)
		{
			Type subjectType = change.Subject.GetType();
			List<Binding> matching = this.bindings
				.Where(b => b.Rule.IsEnabled && (b.FireTime == TimeToFire.Inline) == inline && b.On.IsAssignableFrom(subjectType))
				.OrderBy(b => b.Priority)
				.ToList();
			HashSet<Rule> fired = new HashSet<Rule>();
			foreach (Binding binding in matching)
			{
				if (!fired.Add(binding.Rule)) continue;
				Rule rule = binding.Rule;
				if (change is ElementAddedEventArgs && rule is AddRule) ((AddRule)rule).ElementAdded((ElementAddedEventArgs)change);
				else if (change is ElementDeletedEventArgs && rule is DeleteRule) ((DeleteRule)rule).ElementDeleted((ElementDeletedEventArgs)change);
				else if (change is ElementPropertyChangedEventArgs && rule is ChangeRule) ((ChangeRule)rule).ElementPropertyChanged((ElementPropertyChangedEventArgs)change);
				else if (change is RolePlayerChangedEventArgs && rule is RolePlayerChangeRule) ((RolePlayerChangeRule)rule).RolePlayerChanged((RolePlayerChangedEventArgs)change);
				else if (change is RolePlayerOrderChangedEventArgs && rule is RolePlayerPositionChangeRule) ((RolePlayerPositionChangeRule)rule).RolePlayerPositionChanged((RolePlayerOrderChangedEventArgs)change);
				else fired.Remove(rule);
			}
		}
	}

	#endregion

	#region Events

	/// <summary>Handlers of one kind of store event, optionally limited to one domain class.</summary>
	public class StoreEventManager<TArgs> where TArgs : StoreEventArgs
	{
		private readonly List<KeyValuePair<DomainClassInfo, EventHandler<TArgs>>> handlers = new List<KeyValuePair<DomainClassInfo, EventHandler<TArgs>>>();

		public void Add(EventHandler<TArgs> handler) { this.Add(null, handler); }

		public void Add(DomainClassInfo domainClass, EventHandler<TArgs> handler)
		{
			if (handler == null) throw new ArgumentNullException("handler");
			this.handlers.Add(new KeyValuePair<DomainClassInfo, EventHandler<TArgs>>(domainClass, handler));
		}

		public void Remove(EventHandler<TArgs> handler) { this.Remove(null, handler); }

		public void Remove(DomainClassInfo domainClass, EventHandler<TArgs> handler)
		{
			int index = this.handlers.FindIndex(h => h.Key == domainClass && h.Value == handler);
			if (index >= 0) this.handlers.RemoveAt(index);
		}

		internal void Raise(object sender, TArgs args)
		{
			foreach (KeyValuePair<DomainClassInfo, EventHandler<TArgs>> handler in this.handlers.ToArray())
			{
				if (handler.Key == null || args.Subject.GetDomainClass().IsDerivedFrom(handler.Key)) handler.Value(sender, args);
			}
		}
	}

	/// <summary>The store's events, raised after the top-level transaction commits.</summary>
	public class EventManagerDirectory
	{
		internal EventManagerDirectory()
		{
			this.ElementAdded = new StoreEventManager<ElementAddedEventArgs>();
			this.ElementDeleted = new StoreEventManager<ElementDeletedEventArgs>();
			this.ElementPropertyChanged = new StoreEventManager<ElementPropertyChangedEventArgs>();
			this.RolePlayerChanged = new StoreEventManager<RolePlayerChangedEventArgs>();
			this.RolePlayerOrderChanged = new StoreEventManager<RolePlayerOrderChangedEventArgs>();
		}

		public StoreEventManager<ElementAddedEventArgs> ElementAdded { get; private set; }
		public StoreEventManager<ElementDeletedEventArgs> ElementDeleted { get; private set; }
		public StoreEventManager<ElementPropertyChangedEventArgs> ElementPropertyChanged { get; private set; }
		public StoreEventManager<RolePlayerChangedEventArgs> RolePlayerChanged { get; private set; }
		public StoreEventManager<RolePlayerOrderChangedEventArgs> RolePlayerOrderChanged { get; private set; }

		internal void Raise(Store store, StoreEventArgs change)
		{
			if (change is ElementAddedEventArgs) this.ElementAdded.Raise(store, (ElementAddedEventArgs)change);
			else if (change is ElementDeletedEventArgs) this.ElementDeleted.Raise(store, (ElementDeletedEventArgs)change);
			else if (change is ElementPropertyChangedEventArgs) this.ElementPropertyChanged.Raise(store, (ElementPropertyChangedEventArgs)change);
			else if (change is RolePlayerChangedEventArgs) this.RolePlayerChanged.Raise(store, (RolePlayerChangedEventArgs)change);
			else if (change is RolePlayerOrderChangedEventArgs) this.RolePlayerOrderChanged.Raise(store, (RolePlayerOrderChangedEventArgs)change);
		}
	}

	#endregion

	#region Transactions

	/// <summary>Starts transactions and knows the open ones, innermost last.</summary>
	public class TransactionManager
	{
		private readonly Store store;
		internal readonly List<Transaction> open = new List<Transaction>();

		internal TransactionManager(Store store) { this.store = store; }

		public Store Store { get { return this.store; } }

		public Transaction BeginTransaction() { return this.BeginTransaction(string.Empty, false); }

		public Transaction BeginTransaction(string transactionName) { return this.BeginTransaction(transactionName, false); }

		public Transaction BeginTransaction(string transactionName, bool isSerializing)
		{
			Transaction transaction = new Transaction(this, transactionName, isSerializing || this.InSerializationTransaction());
			this.open.Add(transaction);
			return transaction;
		}

		private bool InSerializationTransaction()
		{
			return this.open.Count > 0 && this.open[this.open.Count - 1].IsSerializing;
		}

		public Transaction CurrentTransaction { get { return this.open.Count > 0 ? this.open[this.open.Count - 1] : null; } }
		public Transaction TopLevelTransaction { get { return this.open.Count > 0 ? this.open[0] : null; } }
	}

	/// <summary>
	/// A unit of change. The top-level transaction collects every change: at Commit its rules fire (and the
	/// changes they make are handled in turn), then the events are raised. Rollback (or Dispose without Commit)
	/// undoes the changes in reverse order, without rules or events.
	/// </summary>
	public class Transaction : IDisposable
	{
		private readonly TransactionManager manager;
		internal readonly List<StoreEventArgs> changes = new List<StoreEventArgs>();
		internal readonly List<Action> undo = new List<Action>();
		private int undoStart;
		private int changesStart;

		internal Transaction(TransactionManager manager, string name, bool isSerializing)
		{
			this.manager = manager;
			this.Name = name;
			this.IsSerializing = isSerializing;
			this.IsActive = true;
			Transaction top = manager.TopLevelTransaction;
			this.undoStart = top == null ? 0 : top.undo.Count;
			this.changesStart = top == null ? 0 : top.changes.Count;
		}

		public string Name { get; private set; }
		public bool IsSerializing { get; private set; }
		public bool IsActive { get; private set; }
		public Store Store { get { return this.manager.Store; } }

		private Transaction TopLevel { get { return this.manager.TopLevelTransaction ?? this; } }

		public void Commit()
		{
			if (!this.IsActive) throw new InvalidOperationException("The transaction is not active.");
			if (this.manager.CurrentTransaction != this) throw new InvalidOperationException("A nested transaction is still open.");
			// A nested commit fires no rules in this stub, so a rule bound with
			// TimeToFire.LocalCommit waits for the top-level commit just like a TopLevelCommit
			// rule. In the Modeling SDK, a LocalCommit rule fires when the transaction that holds
			// the change commits, even when that transaction is nested.
			if (this.manager.open.Count > 1)
			{
				this.manager.open.Remove(this);
				this.IsActive = false;
				return;
			}
			RuleManager rules = this.Store.RuleManager;
			for (int next = 0; next < this.changes.Count; next++) rules.Fire(this.changes[next]);
			this.manager.open.Remove(this);
			this.IsActive = false;
			foreach (StoreEventArgs change in this.changes) this.Store.EventManagerDirectory.Raise(this.Store, change);
		}

		public void Rollback()
		{
			if (!this.IsActive) return;
			// An inner rollback undoes what was done since it began; the outer transaction stays open.
			while (this.manager.CurrentTransaction != null && this.manager.CurrentTransaction != this)
				this.manager.CurrentTransaction.Rollback();
			Transaction top = this.TopLevel;
			this.Store.quiet++;
			try
			{
				for (int i = top.undo.Count - 1; i >= this.undoStart; i--) top.undo[i]();
				top.undo.RemoveRange(this.undoStart, top.undo.Count - this.undoStart);
			}
			finally { this.Store.quiet--; }
			top.changes.RemoveRange(this.changesStart, top.changes.Count - this.changesStart);
			this.manager.open.Remove(this);
			this.IsActive = false;
		}

		public void Dispose()
		{
			if (this.IsActive) this.Rollback();
		}
	}

	#endregion
}

// Stand-in for Visual Studio's Modeling SDK, written from the designer's callers (SOLMEREN.Tools.Dsl):
// a live view of the elements linked to one element through one role; editing it adds or deletes links.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.VisualStudio.Modeling
{
	public class LinkedElementCollection<T> : IList<T>, IList where T : ModelElement
	{
		private readonly ModelElement sourceElement;
		private readonly DomainRoleInfo sourceRole;

		public LinkedElementCollection(ModelElement sourceElement, Guid sourceDomainRoleId)
		{
			if (sourceElement == null) throw new ArgumentNullException("sourceElement");
			this.sourceElement = sourceElement;
			this.sourceRole = sourceElement.Store.DomainDataDirectory.GetDomainRole(sourceDomainRoleId);
		}

		public ModelElement SourceElement { get { return this.sourceElement; } }
		public DomainRoleInfo SourceDomainRole { get { return this.sourceRole; } }

		private List<T> Items
		{
			get
			{
				List<T> items = new List<T>();
				foreach (ModelElement element in this.sourceRole.GetLinkedElements(this.sourceElement))
				{
					T typed = element as T;
					if (typed != null) items.Add(typed);
				}
				return items;
			}
		}

		public int Count { get { return this.Items.Count; } }
		public bool IsReadOnly { get { return false; } }

		public T this[int index]
		{
			get { return this.Items[index]; }
			set
			{
				ElementLink link = this.sourceRole.GetElementLinks(this.sourceElement)[index];
				this.sourceElement.Store.SetRolePlayer(link, this.sourceRole.OppositeDomainRole, value);
			}
		}

		/// <summary>Creates a link from the source element to the item.</summary>
		public void Add(T item)
		{
			if (item == null) throw new ArgumentNullException("item");
			this.sourceElement.Store.CreateLink(this.sourceElement.Partition, this.sourceRole, this.sourceElement, item);
		}

		public void Insert(int index, T item)
		{
			this.Add(item);
			int count = this.Count;
			if (index < count - 1) this.Move(count - 1, index);
		}

		/// <summary>Deletes the first link to the item; the link's roles propagate the delete as they declare.</summary>
		public bool Remove(T item)
		{
			foreach (ElementLink link in this.sourceRole.GetElementLinks(this.sourceElement))
			{
				if (link.roles[this.sourceRole.OppositeDomainRole.Index] == item)
				{
					link.Delete();
					return true;
				}
			}
			return false;
		}

		public void RemoveAt(int index)
		{
			ElementLink link = this.sourceRole.GetElementLinks(this.sourceElement)[index];
			link.Delete();
		}

		public void Clear()
		{
			foreach (ElementLink link in this.sourceRole.GetElementLinks(this.sourceElement))
				link.Delete();
		}

		public void Move(int oldIndex, int newIndex)
		{
			this.sourceElement.Store.MoveLink(this.sourceElement, this.sourceRole, oldIndex, newIndex);
		}

		public void Move(T item, int newIndex)
		{
			this.Move(this.IndexOf(item), newIndex);
		}

		public bool Contains(T item) { return this.Items.Contains(item); }
		public int IndexOf(T item) { return this.Items.IndexOf(item); }
		public void CopyTo(T[] array, int arrayIndex) { this.Items.CopyTo(array, arrayIndex); }
		public IEnumerator<T> GetEnumerator() { return this.Items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return this.GetEnumerator(); }

		int IList.Add(object value) { this.Add((T)value); return this.Count - 1; }
		bool IList.Contains(object value) { return this.Contains(value as T); }
		int IList.IndexOf(object value) { return this.IndexOf(value as T); }
		void IList.Insert(int index, object value) { this.Insert(index, (T)value); }
		void IList.Remove(object value) { this.Remove((T)value); }
		bool IList.IsFixedSize { get { return false; } }
		object IList.this[int index] { get { return this[index]; } set { this[index] = (T)value; } }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)this.Items).CopyTo(array, index); }
		bool ICollection.IsSynchronized { get { return false; } }
		object ICollection.SyncRoot { get { return this; } }
	}
}

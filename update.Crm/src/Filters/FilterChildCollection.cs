using System;
using System.Collections;
using System.Collections.Generic;
using update.Crm.Contracts.Filters;

namespace update.Crm.Filters
{
	/// <summary>
	/// A special collection class for the <see cref="IChildFilterNodeConatiner.Children"/> property
	/// that assures that the node's ParentNode property is properly set when adding filter nodes.
	/// </summary>
	internal sealed class FilterChildCollection : IList<IFilterNode>
	{
		/// <summary>
		/// The owner is given to every added node as its Parent; a node may belong to only one
		/// operator node at a time.
		/// </summary>
		private readonly IFilterOperatorNode _owner;
		private readonly List<IFilterNode> _children = new List<IFilterNode>();

		/// <summary>
		/// Initializes a new instance of the <see cref="FilterChildCollection"/> class.
		/// </summary>
		/// <param name="owner">The owner.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="owner"/> is <see langword="null"/>.
		/// </exception>
		public FilterChildCollection(IFilterOperatorNode owner)
		{
			// Without an owner every added node would get a null Parent and AssertParent could
			// never detect a node taken from another tree.
			if (owner == null)
			{
				throw new ArgumentNullException("owner");
			}

			_owner = owner;
		}

		#region IList<IFilterNode> Members

		/// <summary>
		/// Determines the index of a specific item in the <see cref="T:System.Collections.Generic.IList`1"></see>.
		/// </summary>
		/// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
		/// <returns>
		/// The index of <paramref name="item"/> if found in the list; otherwise, -1.
		/// </returns>
		public int IndexOf(IFilterNode item)
		{
			return _children.IndexOf(item);
		}

		/// <summary>
		/// Inserts an item to the <see cref="T:System.Collections.Generic.IList`1"></see> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <paramref name="item"/> should be inserted.</param>
		/// <param name="item">The object to insert into the <see cref="T:System.Collections.Generic.IList`1"></see>.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// <paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.
		/// </exception>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="T:System.Collections.Generic.IList`1"></see> is read-only.
		/// </exception>
		public void Insert(int index, IFilterNode item)
		{
			// The parent check runs before inserting, so a node owned elsewhere throws and leaves
			// the list unchanged.
			AssertParent(item);
			_children.Insert(index, item);
		}

		/// <summary>
		/// Removes the <see cref="T:System.Collections.Generic.IList`1"></see> item at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the item to remove.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException">
		/// <paramref name="index"/> is not a valid index in the <see cref="T:System.Collections.Generic.IList`1"></see>.
		/// </exception>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="T:System.Collections.Generic.IList`1"></see> is read-only.
		/// </exception>
		public void RemoveAt(int index)
		{
			// The node is read before removal so its Parent can be cleared once it is out of the
			// list; an invalid index throws here with nothing changed.
			IFilterNode node = _children[index];
			_children.RemoveAt(index);

			AssertNoParent(node);
		}

		/// <summary>
		/// Gets or sets the <see cref="IFilterNode"/> with the specified index.
		/// </summary>
		/// <value></value>
		public IFilterNode this[int index]
		{
			get { return _children[index]; }
			// The replaced node keeps its Parent pointing at this owner; only the new value is
			// checked and adopted.
			set
			{
				AssertParent(value);
				_children[index] = value;
			}
		}

		#endregion

		#region ICollection<IFilterNode> Members

		/// <summary>
		/// Adds an item to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <param name="item">The object to add to the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
		/// </exception>
		public void Add(IFilterNode item)
		{
			// Adding the same node twice is allowed, because its Parent already equals the owner,
			// so it then appears twice in the list.
			AssertParent(item);

			_children.Add(item);
		}

		/// <summary>
		/// Removes all items from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
		/// </exception>
		public void Clear()
		{
			// Cleared nodes keep their Parent, so adding one of them to another tree afterwards
			// throws until its Parent is reset.
			_children.Clear();
		}

		/// <summary>
		/// Determines whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> contains a specific value.
		/// </summary>
		/// <param name="item">The object to locate in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
		/// <returns>
		/// true if <paramref name="item"/> is found in the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false.
		/// </returns>
		public bool Contains(IFilterNode item)
		{
			return _children.Contains(item);
		}

		/// <summary>
		/// Copies to.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="arrayIndex">Index of the array.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <paramref name="arrayIndex"/> is less then 0</exception>
		/// <exception cref="ArgumentException">
		/// the target <paramref name="array"/> is too small to hold the contents of this sequence.<br/>
		/// or<br/>
		/// arrayIndex is too small to hold the contents of this sequence.
		/// </exception>
		public void CopyTo(IFilterNode[] array, int arrayIndex)
		{
			_children.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets the number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// The number of elements contained in the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </returns>
		public int Count
		{
			get { return _children.Count; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// true if the <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only; otherwise, false.
		/// </returns>
		public bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </summary>
		/// <param name="item">The object to remove from the <see cref="T:System.Collections.Generic.ICollection`1"></see>.</param>
		/// <returns>
		/// true if <paramref name="item"/> was successfully removed from the <see cref="T:System.Collections.Generic.ICollection`1"></see>; otherwise, false. This method also returns false if <paramref name="item"/> is not found in the original <see cref="T:System.Collections.Generic.ICollection`1"></see>.
		/// </returns>
		/// <exception cref="T:System.NotSupportedException">
		/// The <see cref="T:System.Collections.Generic.ICollection`1"></see> is read-only.
		/// </exception>
		public bool Remove(IFilterNode item)
		{
			// Parent is cleared only when the node was actually in the list; a node owned by
			// another tree is left untouched.
			if (!_children.Remove(item))
			{
				return false;
			}

			AssertNoParent(item);
			return true;
		}

		#endregion

		#region IEnumerable<IFilterNode> Members

		/// <summary>
		/// Returns an enumerator that iterates through the collection.
		/// </summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"></see> that can be used to iterate through the collection.
		/// </returns>
		public IEnumerator<IFilterNode> GetEnumerator()
		{
			return _children.GetEnumerator();
		}

		#endregion

		#region IEnumerable Members

		/// <summary>
		/// Returns an enumerator that iterates through a collection.
		/// </summary>
		/// <returns>
		/// An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return ((IEnumerable)_children).GetEnumerator();
		}

		#endregion

		#region helper methods

		/// <summary>
		/// Null nodes are stored without a check. A node with no parent is adopted, one already
		/// owned by this owner is accepted again, and one owned by any other node throws
		/// InvalidOperationException.
		/// </summary>
		private void AssertParent(IFilterNode node)
		{
			if (node == null)
			{
				return;
			}

			if (node.Parent == null)
			{
				node.Parent = _owner;
			}
			else if (node.Parent != _owner)
			{
				throw new InvalidOperationException("Cannot add a filter node that is owned by another filter tree. Clone the node and than add it!");
			}
		}

		/// <summary>
		/// Detaches a removed node so it can be added to another tree without cloning.
		/// </summary>
		private static void AssertNoParent(IFilterNode node)
		{
			if (node == null)
			{
				return;
			}

			node.Parent = null;
		}

		#endregion
	}
}

using System.Collections.Generic;

namespace update.Lib.Contracts.Collections {
    /// <summary>
    /// A sequence with a count and access by index.
    /// </summary>
    public interface IIndexedEnumerable<out T> : IEnumerable<T> {
        int Count { get; }
        T this[int index] { get; }
    }

    /// <summary>
    /// A collection with access by index.
    /// </summary>
    public interface IIndexedCollection<T> : ICollection<T>, IIndexedEnumerable<T> {
        new int Count { get; }
        new T this[int index] { get; }
    }

    /// <summary>
    /// A dictionary that keeps the order in which keys were added.
    /// </summary>
    public interface IOrderedDictionary<TKey, TValue> : IDictionary<TKey, TValue> {
    }

    /// <summary>
    /// A tree of items.
    /// </summary>
    public interface ITree<T> {
        ITreeNode<T> Root { get; set; }
        IEnumerable<ITreeNode<T>> Nodes { get; }
        ITreeNode<T> CreateNode();
        ITreeNode<T> CreateNode(T item);
    }

    /// <summary>
    /// A node of a tree.
    /// </summary>
    public interface ITreeNode<T> {
        ITree<T> Tree { get; }
        T Item { get; set; }
        IList<ITreeNode<T>> Children { get; }
        void AddChild(ITreeNode<T> childNode);
    }
}

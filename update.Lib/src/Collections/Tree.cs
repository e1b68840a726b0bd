/*
 * Holds one root node and builds nodes that remember which tree created them. Structure comes only
 * from each node's list of children; nodes keep no link back to their parent.
 */
using System;
using System.Collections.Generic;
using update.Lib.Contracts.Collections;
using update.Lib.Extensions;

namespace update.Lib.Collections
{
    public class Tree<T> : ITree<T>
    {
        private Node _root;

        public ITreeNode<T> CreateNode()
        {
            return new Node(this);
        }

        public ITreeNode<T> CreateNode(T item)
        {
            return new Node(this, item);
        }

        public ITreeNode<T> Root
        {
            get { return _root; }
            // The cast means only nodes made by this class's CreateNode can become the root; any
            // other ITreeNode implementation throws InvalidCastException, while null is accepted.
            set { _root = (Node)value; }
        }

        public IEnumerable<ITreeNode<T>> Nodes
        {   
            get { return Root.AllNodes(); }
        }

        private class Node : ITreeNode<T>
        {
            private readonly Tree<T> _tree;

            private List<ITreeNode<T>> _children;
           
            public Node(Tree<T> tree)
            {
                if (tree == null)
                {
                    throw new ArgumentNullException("tree");
                }
                
                _tree = tree;
            }

            public Node(Tree<T> tree, T item) : this(tree)
            {
                Item = item;
            }

            public ITree<T> Tree
            {
                get { return _tree; }
            }

            public T Item { get; set; }

            public IList<ITreeNode<T>> Children
            {
                get
                {
                    // Created on first access, so leaf nodes never asked for their children carry
                    // no list.
                    if (_children == null)
                    {
                        _children = new List<ITreeNode<T>>();
                    }

                    return _children;
                }
            }

            public void AddChild(ITreeNode<T> childNode)
            {
                // Goes through Children so the list exists before the add.
                Children.Add(childNode);
            }
        }
    }
}

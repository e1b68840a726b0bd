/*
 * A result-tree node that is its own item and carries a column and the business object grouped
 * under it. Children are added through the mutable Children list. AddChild and setting Item throw
 * NotSupportedException, and the node reports no owning tree.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Collections;
using update.Lib.Contracts.Collections;

namespace update.Crm.Collections
{
    public class ResultSetTreeNode : ITreeNode<IResultSetTreeItem>, IResultSetTreeItem
    {
        public IResultSetColumn Column { get; set; }

        public IBusinessObject BusinessObject { get; set; }

        public IResultSetTreeItem Item
        {
            get { return this; }
            set { throw new NotSupportedException(); }
        }

        public void AddChild(ITreeNode<IResultSetTreeItem> childNode)
        {
            throw new NotSupportedException();
        }

        public IList<ITreeNode<IResultSetTreeItem>> Children
        {
            get { return _children; }
        }

        public ITree<IResultSetTreeItem> Tree
        {
            get { return null; }
        }

        private readonly List<ITreeNode<IResultSetTreeItem>> _children = new List<ITreeNode<IResultSetTreeItem>>();
    }
}

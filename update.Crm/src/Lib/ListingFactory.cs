/*
 * Wraps core listing trees in the contract interfaces. ListingInternal asks the core listing for
 * its tree, or for the products under a node. BuildTreeNode and BuildProductsTreeNode copy core
 * nodes recursively into private node objects that keep a reference to their source core node.
 * That reference is how BuildListingProducts passes a contract node back to the core listing.
 * BuildBranch instead builds a single chain from a list of record ids.
 */
using System.Collections.Generic;
using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Core.Contracts;
using update.Crm.Schema;
using update.Lib.Contracts.Annotations;
using update.Lib.Extensions;
using IListing = update.Crm.Contracts.InfoAreaServices.IListing;
namespace update.Crm.Lib
{
	public static class ListingFactory
	{
		internal static IListing BuildListing(Core.Contracts.IListing listing)
		{
			return new ListingInternal(listing);
		}

		public static IListing BuildListing()
		{
			return new ListingInternal();
		}

		public static IListingTreeNode BuildBranch(int linkCatalogId, IEnumerable<RecordId> recordIds)
		{
			// With no ids, the recursion returns at once and the root gets neither a record id nor
			// children assigned.
			if (recordIds == null)
				recordIds = new List<RecordId>();

			var enumerator = recordIds.GetEnumerator();
			var rootCore = new ListingTreeNode();
			BuildBranchRecursive(rootCore, enumerator, linkCatalogId);
			return BuildTreeNode(rootCore);
		}

		/// <summary>
		/// Each call takes one id for the current node and builds its child before filling in
		/// itself. So ids [1, 2] give 1 → 2 → an empty leaf, and recursion depth grows with the id
		/// count.
		/// </summary>
		private static void BuildBranchRecursive(ListingTreeNode node, IEnumerator<RecordId> recordIds, int linkCatalogId)
		{
			if (!recordIds.MoveNext())
			{
				return;
			}
			var recordId = recordIds.Current;
			var child = new ListingTreeNode();
			BuildBranchRecursive(child, recordIds, linkCatalogId);
			node.RecordId = recordId.ToInt64();
			node.Children = new[] { new ListingTreeLink { LinkCatalogId = linkCatalogId, Child = child } };
		}

		[CanBeNull]
		private static IListingTreeNode BuildTreeNode([CanBeNull] ListingTreeNode source)
		{
			if (source == null)
			{
				return null;
			}
			return new Node
			{
				CoreNode = source,
				Children = Build(source.Children).ToListOrNull(),
				RecordId = RecordId.FromInt64(source.RecordId),
				CompanyName = source.CompanyName
			};
		}

		private static IListingProductsTreeNode BuildProductsTreeNode(ListingProductsTreeNode source)
		{
			// Product record ids arrive as bare Int64 values and become uids in the node's own
			// info area, which is derived from InfoAreaIndex.
			string infoAreaId = source.InfoAreaIndex.ToInfoAreaId();
			IList<RecordUid> uids = null;
			if (source.RecordIds != null)
			{
				uids = source.RecordIds.Select(l => RecordUid.From(infoAreaId, RecordId.FromInt64(l))).ToList();
			}

			return new ProductsNode
			{
				CoreNode = source,
				Children = BuildProductLinks(source.Children).ToListOrNull(),
				Uids = uids,
				RecordId = RecordId.FromInt64(source.RecordId),
				CompanyName = source.CompanyName
			};
		}

		/// <summary>
		/// Lazily maps each core link to a contract link, recursing through BuildTreeNode so the
		/// whole subtree is converted; a null child stays null.
		/// </summary>
		private static IEnumerable<ListingTreeLink<IListingTreeNode>> Build(IEnumerable<ListingTreeLink> children)
		{
			if (children == null)
				yield break;

			foreach (ListingTreeLink child in children)
			{
				yield return new ListingTreeLink<IListingTreeNode>
				{
					Child = BuildTreeNode(child.Child),
					LinkCatalogId = child.LinkCatalogId,
					LinkName = child.LinkName
				};
			}
		}

		private static IEnumerable<ListingTreeLink<IListingProductsTreeNode>> BuildProductLinks(IEnumerable<ListingTreeLink> children)
		{
			if (children == null)
				yield break;

			foreach (var child in children)
			{
				yield return new ListingTreeLink<IListingProductsTreeNode>
				{
					Child = BuildProductsTreeNode((ListingProductsTreeNode)child.Child),
					LinkCatalogId = child.LinkCatalogId,
					LinkName = child.LinkName
				};
			}
		}

		private class ListingInternal : IListing
		{
			private readonly Core.Contracts.IListing _listing;

			public ListingInternal(Core.Contracts.IListing listing = null)
			{
				_listing = listing;
			}

			public IListingTreeNode BuildListingTree()
			{
				// An instance built without a core listing returns null from both methods.
				if (_listing == null)
				{
					return null;
				}
				return BuildTreeNode(_listing.GetListingTree());
			}

			public IListingProductsTreeNode BuildListingProducts(IListingTreeNode node)
			{
				if (_listing == null)
				{
					return null;
				}

				// The node must come from this factory, because its core node is read back through
				// NodeBase.
				ListingTreeNode coreNode = ((NodeBase)node).CoreNode;
				return BuildProductsTreeNode(_listing.GetListingProducts(coreNode));
			}
		}

		private class Node : NodeBase<IListingTreeNode>, IListingTreeNode
		{ }

		/// <summary>
		/// This non-generic base gives ListingInternal the core node without knowing the node's
		/// child type.
		/// </summary>
		private class NodeBase
		{
			public RecordId RecordId { get; set; }
			public string CompanyName { get; set; }

			public ListingTreeNode CoreNode { get; set; }
		}

		private class NodeBase<T> : NodeBase, IListingTreeNodeBase<T>
		{
			public IList<ListingTreeLink<T>> Children { get; set; }
		}

		private class ProductsNode : NodeBase<IListingProductsTreeNode>, IListingProductsTreeNode
		{
			public IList<RecordUid> Uids { get; set; }
		}
	}
}

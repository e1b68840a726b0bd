using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.Serialization;

using update.Crm.WebServices.Filters;

using update.Crm.Contracts.Data;
using update.Crm.Core.Contracts;

using update.Lib.Contracts;

namespace update.Crm.WebServices.Queries
{
	#region QueryNode

	[DataContract(Namespace="http://schema.vendor.example/vendor.eight/data")]
	[GeneratedCode("update.xsd.codegenerator.wcf","8.0")]
	[ExcludeFromCodeCoverage]
	public partial class QueryNode: IEquatable<QueryNode>, ICloneable
	{
		#region Common

		/// <summary>
		/// Initializes a new empty instance of the <see cref="QueryNode"/> class
		/// </summary>
		public QueryNode()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QueryNode"/> class with specific values in all fields
		/// </summary>
		public QueryNode(String infoAreaId, String alias, QueryLinkType linkType, QueryNode[] children, FilterNode filter, Int32 maxRows, Int32 linkId, CursorReadDirection readDirection, InfoAreaCursorFlags cursorFlags, InfoAreaCursorFlags2 cursorFlags2)
		{
			this._infoAreaId = infoAreaId;
			this._alias = alias;
			this._linkType = linkType;
			this._children = children;
			this._filter = filter;
			this._maxRows = maxRows;
			this._linkId = linkId;
			this._readDirection = readDirection;
			this._cursorFlags = cursorFlags;
			this._cursorFlags2 = cursorFlags2;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QueryNode"/> class that clones values from a specific instance
		/// </summary>
		/// <param name="toClone">The instance to clone</param>
		public QueryNode(QueryNode toClone)
		{
			this._infoAreaId = ObjectTools.Clone(toClone._infoAreaId);
			this._alias = ObjectTools.Clone(toClone._alias);
			this._linkType = ObjectTools.Clone<QueryLinkType>(toClone._linkType);
			this._children = ObjectTools.Clone<QueryNode>(toClone._children, new CloneMethod<QueryNode>(ObjectTools.Clone<QueryNode>));
			this._filter = ObjectTools.Clone<FilterNode>(toClone._filter);
			this._maxRows = ObjectTools.Clone(toClone._maxRows);
			this._linkId = ObjectTools.Clone(toClone._linkId);
			this._readDirection = ObjectTools.Clone<CursorReadDirection>(toClone._readDirection);
			this._cursorFlags = ObjectTools.Clone<InfoAreaCursorFlags>(toClone._cursorFlags);
			this._cursorFlags2 = ObjectTools.Clone<InfoAreaCursorFlags2>(toClone._cursorFlags2);
		}
		#endregion // Common

		/// <summary>
		/// Gets/sets the field value for <see cref="InfoAreaId"/>
		/// </summary>
		[DataMember]
		public String InfoAreaId
		{
			get
			{
				return _infoAreaId;
			}
			set
			{
				_infoAreaId = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="Alias"/>
		/// </summary>
		[DataMember]
		public String Alias
		{
			get
			{
				return _alias;
			}
			set
			{
				_alias = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="LinkType"/>
		/// </summary>
		[DataMember]
		public QueryLinkType LinkType
		{
			get
			{
				return _linkType;
			}
			set
			{
				_linkType = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="Children"/>
		/// </summary>
		[DataMember]
		public QueryNode[] Children
		{
			get
			{
				return _children;
			}
			set
			{
				_children = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="Filter"/>
		/// </summary>
		[DataMember]
		public FilterNode Filter
		{
			get
			{
				return _filter;
			}
			set
			{
				_filter = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="MaxRows"/>
		/// </summary>
		[DataMember]
		public Int32 MaxRows
		{
			get
			{
				return _maxRows;
			}
			set
			{
				_maxRows = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="LinkId"/>
		/// </summary>
		[DataMember]
		public Int32 LinkId
		{
			get
			{
				return _linkId;
			}
			set
			{
				_linkId = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="ReadDirection"/>
		/// </summary>
		[DataMember]
		public CursorReadDirection ReadDirection
		{
			get
			{
				return _readDirection;
			}
			set
			{
				_readDirection = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="CursorFlags"/>
		/// </summary>
		[DataMember]
		public InfoAreaCursorFlags CursorFlags
		{
			get
			{
				return _cursorFlags;
			}
			set
			{
				_cursorFlags = value;
			}
		}

		/// <summary>
		/// Gets/sets the field value for <see cref="CursorFlags2"/>
		/// </summary>
		[DataMember]
		public InfoAreaCursorFlags2 CursorFlags2
		{
			get
			{
				return _cursorFlags2;
			}
			set
			{
				_cursorFlags2 = value;
			}
		}

		#region IEquatable<QueryNode> Members

		/// <summary>
		/// Compares two instances of <see cref="QueryNode"/> for equal content
		/// </summary>
		/// <remarks>
		/// Overriden to call IsEqual, for future scope we implement IEquatable
		/// </remarks>
		public bool Equals(QueryNode other)
		{
			return Equals((object)other);
		}

		/// <summary>
		/// Compares two instances of <see cref="QueryNode"/> for equal content
		/// </summary>
		protected bool IsEquals(QueryNode other)
		{
			return
				ObjectTools.Equals<String>(_infoAreaId, other._infoAreaId) &&
				ObjectTools.Equals<String>(_alias, other._alias) &&
				ObjectTools.Equals<QueryLinkType>(_linkType, other._linkType) &&
				ObjectTools.Equals<QueryNode>(_children, other._children, new EqualsPredicate<QueryNode>(ObjectTools.Equals<QueryNode>)) &&
				ObjectTools.Equals<FilterNode>(_filter, other._filter) &&
				ObjectTools.Equals<Int32>(_maxRows, other._maxRows) &&
				ObjectTools.Equals<Int32>(_linkId, other._linkId) &&
				ObjectTools.Equals<CursorReadDirection>(_readDirection, other._readDirection) &&
				ObjectTools.Equals<InfoAreaCursorFlags>(_cursorFlags, other._cursorFlags) &&
				ObjectTools.Equals<InfoAreaCursorFlags2>(_cursorFlags2, other._cursorFlags2);
		}
		#endregion

		/// <summary>
		/// Compares two instances of <see cref="QueryNode"/> for equal content
		/// </summary>
		/// <remarks>
		/// Override for <see cref="Object.Equals" />
		/// </remarks>
		public override bool Equals(object obj)
		{
			var other = obj as QueryNode;
			return other != null ? IsEquals(other) : false;
		}

		/// <summary>
		/// Produces a hash code based on all values in the instance
		/// </summary>
		/// <remarks>
		/// Override for <see cref="Object.GetHashCode" />
		/// </remarks>
		public override int GetHashCode()
		{
			return
				ObjectTools.GetHashCode<String>(_infoAreaId) +
				ObjectTools.GetHashCode<String>(_alias) +
				ObjectTools.GetHashCode<QueryLinkType>(_linkType) +
				ObjectTools.GetHashCode<QueryNode>(_children, new HashCoder<QueryNode>(ObjectTools.GetHashCode<QueryNode>)) +
				ObjectTools.GetHashCode<FilterNode>(_filter) +
				ObjectTools.GetHashCode<Int32>(_maxRows) +
				ObjectTools.GetHashCode<Int32>(_linkId) +
				ObjectTools.GetHashCode<CursorReadDirection>(_readDirection) +
				ObjectTools.GetHashCode<InfoAreaCursorFlags>(_cursorFlags) +
				ObjectTools.GetHashCode<InfoAreaCursorFlags2>(_cursorFlags2);
		}

		/// <summary>
		/// Copies all values from the specified instance to the current instance
		/// </summary>
		public void Apply(QueryNode other)
		{
			_infoAreaId = other._infoAreaId;
			_alias = other._alias;
			_linkType = other._linkType;
			_children = other._children;
			_filter = other._filter;
			_maxRows = other._maxRows;
			_linkId = other._linkId;
			_readDirection = other._readDirection;
			_cursorFlags = other._cursorFlags;
			_cursorFlags2 = other._cursorFlags2;
		}

		/// <summary>
		/// Copies all non-null values from the specified instance to the current instance
		/// </summary>
		public void ApplyNonNulls(QueryNode other)
		{
			if (!object.Equals(other._infoAreaId, null)) _infoAreaId = other._infoAreaId;
			if (!object.Equals(other._alias, null)) _alias = other._alias;
			if (!object.Equals(other._linkType, null)) _linkType = other._linkType;
			if (!object.Equals(other._children, null)) _children = other._children;
			if (!object.Equals(other._filter, null)) _filter = other._filter;
			_maxRows = other._maxRows;
			_linkId = other._linkId;
			if (!object.Equals(other._readDirection, null)) _readDirection = other._readDirection;
			if (!object.Equals(other._cursorFlags, null)) _cursorFlags = other._cursorFlags;
			if (!object.Equals(other._cursorFlags2, null)) _cursorFlags2 = other._cursorFlags2;
		}

		/// <summary>
		/// Creates a new instance that is clone of the current instance
		/// </summary>
		/// <remarks>
		/// Uses the protected <see cref="MakeClone" />
		/// </remarks>
		public QueryNode Clone()
		{
			return (QueryNode)this.MakeClone();
		}

		#region ICloneable Members

		/// <summary>
		/// Creates a new instance that is clone of the current instance
		/// </summary>
		/// <remarks>
		/// Uses the protected <see cref="MakeClone" />
		/// </remarks>
		object ICloneable.Clone()
		{
			return MakeClone();
		}

		/// <summary>
		/// Creates a new instance that is clone of the current instance
		/// </summary>
		protected virtual object MakeClone()
		{
			return new QueryNode(this);
		}
		#endregion

		#region Fields
		private String _infoAreaId;

		private String _alias;

		private QueryLinkType _linkType;

		private QueryNode[] _children;

		private FilterNode _filter;

		private Int32 _maxRows;

		private Int32 _linkId;

		private CursorReadDirection _readDirection;

		private InfoAreaCursorFlags _cursorFlags;

		private InfoAreaCursorFlags2 _cursorFlags2;
		#endregion
	}
	#endregion
} // namespace update.Crm.WebServices.Queries

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.Filters;
using update.Crm.Contracts.Services;
using update.Crm.Contracts.Services.DataContracts;
using update.Crm.Filters;
using update.Crm.Schema;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Channels.DataContracts;
using update.Web.Extensions;

namespace update.Web.Channels
{
	[Channel]
	public sealed class AccountManagementChannel : Channel
	{
		#region Channel methods

		/// <channel group="Consulting" backOffice="true"/>
		[ChannelMethod]
		public void LinkToMainPerson(RecordUid mainPersonUid, RecordUid personUid)
		{
			this.AccountManagementService.LinkToMainPerson(mainPersonUid, personUid);
		}

		/// <channel group="Consulting" backOffice="true"/>
		[ChannelMethod]
		public void CreateRelation(IChannelWriter writer, CreateRelationRequest request)
		{
			var response = this.AccountManagementService.CreateRelation(request);

			if ( response.RelationUid.IsValid )
				response.RelationUid.Feed(writer);
			if ( response.ReciprocalRelationUid.IsValid )
				response.ReciprocalRelationUid.Feed(writer, "reciprocalUid");
		}
		
		/// <channel group="Consulting" backOffice="false"/>
		[ChannelMethod]
		public GetAccountResponse[] GetAccounts(RecordUid[] uids)
		{
			return this.AccountManagementService.GetAccounts(uids).ToArrayOrNull();
		}

		/// <channel group="Consulting" backOffice="false"/>
		public RecordUid GetReciprocalRelation(RecordUid uid)
		{
			return this.AccountManagementService.GetReciprocalRelation(uid);
		}

		/// <channel group="Consulting" backOffice="false"/>
		[ChannelMethod]
		public void GetChildRelations(IChannelWriter writer, GetChildRelationsOptions options)
		{
			if ( !(options.ParentUid.IsValid || options.ParentHierarchy != null) )
				throw new InvalidOperationException(
					"Failed to get relations! A valid 'parent uid' or 'parent hierarchy' must be specified.");

			var readOptions = PrepareForReadRelations(options);
			var relationService = this.GetRelationService(options.ParentHierarchy != null);
			
			relationService.GetChildren(options, readOptions).Feed(writer,
				_writeWithoutParentUid, "relations");

			if (options.ReadParent)
				relationService.GetParent(options, readOptions).Feed(writer, "tableCaption");
		}
		
		/// <channel group="Consulting" backOffice="false"/>
		[ChannelMethod]
		public void GetChildRelation(IChannelWriter writer, GetChildRelationOptions options)
		{
			if ( !options.RelationUid.IsValid )
				throw new InvalidOperationException(
					"Failed to get relation! A valid 'relation uid' must be specified.");

			var readOptions = PrepareForReadRelations(options);
			var relationService = this.GetRelationService(options.ParentHierarchy != null);

			relationService.GetChild(options, readOptions).Feed(writer,
				null, "relation");
		}
		
		/// <channel group="Consulting" backOffice="false"/>
		[ChannelMethod]
		public void GetHierarchyRelations(IChannelWriter writer, GetHierarchyRelationOptions options)
		{
			if ( !options.Uid.IsValid )
				throw new InvalidOperationException(
					"Failed to get relations! A valid 'uid' must be specified.");

			var readOptions = PrepareForReadRelations(options);
			var relationService = this.GetRelationService(true);
			
			relationService.GetHierarchy(options, readOptions).Feed(writer, null, "relations");
		}

		/// <channel group="Consulting" backOffice="false"/>
		[ChannelMethod]
		public void AddToAssociation(RecordUid[] uids)
		{
			this.AccountManagementService.UpdateAssociation(uids, true);
		}

		/// <channel group="Consulting" backOffice="false"/>
		[ChannelMethod]
		public void RemoveFromAssociation(RecordUid[] uids)
		{
			this.AccountManagementService.UpdateAssociation(uids, false);
		}

		#endregion

		#region Auxiliary methods

		static readonly RelationWriteOptions _writeWithoutParentUid = new RelationWriteOptions
		{
			Hierarchy = new RelationHierarchyWriteOptions { RootUid = true, RelationUid = true, LevelIndex = true }
		};

		RelationReadOptions PrepareForReadRelations(IRelationReadOptions options)
		{
			var postfix = options.TableCaptionPostfix;
			if ( string.IsNullOrEmpty(postfix) )
				postfix = ".Associations";
			
			var read = this.AccountManagementService.GetVariableFilter() ?? Filter.Create(
				RelationFieldIds.Association, ComparisonOperator.Equal, Filter.Value(true));

			return new RelationReadOptions
			{
				TableCaptionPostfix = postfix,
				RelationVariableFilters = new Dictionary<string, IFilterNode>
				{
					{ "inAssociation", read }
				},
				ReadNodeTableCaption = true,
				ReadRelationTableCaption = true
			};
		}

		IAccountManagementService AccountManagementService
		{
			get { return this.Services.Get<IAccountManagementService>(); }
		}
        
        IRelationService GetRelationService(bool hierarchical)
        {
            return this.Services.Get<IRelationService>(
                new ServiceId { Type = typeof(IRelationService), Name = "PB" + (hierarchical ? "/hierarchy" : string.Empty) });
        }

		#endregion

		[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class GetChildRelationsOptions :
			RelationChildrenOptions, IRelationReadOptions
		{
			public bool ReadParent { get; set; }
			public string TableCaptionPostfix { get; set; }
		}

		[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class GetChildRelationOptions :
			RelationChildOptions, IRelationReadOptions
		{
			public string TableCaptionPostfix { get; set; }
		}

		[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		public class GetHierarchyRelationOptions :
			RelationHierarchyOptions, IRelationReadOptions
		{
			public string TableCaptionPostfix { get; set; }
		}

		[GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
		interface IRelationReadOptions
		{
			string TableCaptionPostfix { get; set; }
		}
	}
}

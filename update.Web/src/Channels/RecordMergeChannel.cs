using System;
using System.Collections.Generic;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using update.Web.Extensions;

namespace update.Web.Channels
{
    /// <summary>
    /// Merges a source record into a destination record; the merge is kept under its id until disposed.
    /// </summary>
    [Channel]
    public class RecordMergeChannel : Channel
    {
        public class RecordMergeResponse
        {
            public string MergeId { get; set; }

            public RecordUid Source { get; set; }

            public RecordUid Destination { get; set; }

            public ICollection<RecordMergeConflict> Conflicts { get; set; }
        }

        /// <summary>
        /// Starts merging <paramref name="source"/> into <paramref name="destination"/> and writes the conflicts.
        /// </summary>
        [ChannelMethod]
        public void Create(IChannelWriter writer, RecordUid source, RecordUid destination)
        {
            var service = Services.Get<IRecordMergeService>();
            var mergeId = Guid.NewGuid().ToString("N");
            var merge = service.CreateRecordMerge(mergeId, new RecordMergeOptions
            {
                InfoAreaId = source.InfoAreaId,
                SourceRecordId = source.RecordId.ToInt64(),
                DestinationRecordId = destination.RecordId.ToInt64()
            });
            new RecordMergeResponse
            {
                MergeId = mergeId,
                Source = source,
                Destination = destination,
                Conflicts = service.GetConflicts(merge)
            }.Feed(writer);
        }

        /// <summary>
        /// Releases the merge with the given id.
        /// </summary>
        [ChannelMethod]
        public void Dispose(string mergeId)
        {
            Services.Get<IRecordMergeService>().DisposeRecordMerge(mergeId);
        }
    }
}

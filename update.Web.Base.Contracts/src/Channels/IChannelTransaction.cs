/*
 * Disposable transaction ended by Commit, Rollback, or End with a commit flag.
 */
using System;

namespace update.Web.Base.Contracts.Channels
{
	public interface IChannelTransaction : IDisposable
	{
		void Rollback();
		void Commit();
		void End(bool commit);
		bool IsActive { get; }
	}
}

/*
 * Receives warning texts, and errors together with their exception, during contacts
 * synchronization.
 */
using System;

namespace update.Crm.Contracts.Services
{
	public interface IContactsSynchronizationLogger
		{
		void Warning(string text);
		void Error(string message, Exception exception);
		}
}

using System;
using System.Data;
using update.Configuration.Contracts;
using update.Configuration.Data;
using update.Configuration.Events;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Events;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Configuration.Data
{
	/// <summary>
	///     This handler listens to database statement executions, received through the
	///     <see cref="IEventHub" />, and writes them to the protocol tables.
	/// </summary>
	/// <remarks>
	///     The handler starts listening to database statements as soon as the method
	///     <see cref="Start">Start</see> is called. To stop listening use the method <see cref="Stop"></see>.
	/// </remarks>
	internal class StatementProtocolHandler
	{
		private const int MaxStatementLength = 256;
		private const int MaxParameterLength = 128;

		private readonly IServiceLocator _services;
		private readonly StatementProtocolSettings _settings;

		/// <summary>
		///     Creates a new <see cref="StatementProtocolHandler" /> instance bound to the given <paramref name="services" />.
		///     An exception is thrown if the given <paramref name="services" /> or <paramref name="settings" /> is a
		///     <see langword="null">null reference</see>.
		/// </summary>
		/// <param name="services">A non-<see langword="null" /> <see cref="IServiceLocator" /> instance.</param>
		/// <param name="settings"></param>
		public StatementProtocolHandler(IServiceLocator services, StatementProtocolSettings settings)
		{
			if (services == null)
			{
				throw new ArgumentNullException("services");
			}

			if (settings == null)
			{
				throw new ArgumentNullException("settings");
			}

			_services = services;
			_settings = settings;
		}

		/// <summary>
		///     Starts listening to database statements.
		/// </summary>
		public void Start()
		{
			_services.Get<IEventHub>()
					 .StartObserving<CommandExecutedEventArgs>("/Configuration/Data/CommandExecuted", OnCommandExecute);
		}

		/// <summary>
		///     Stops listening to database statements.
		/// </summary>
		public void Stop()
		{
			var eventHub = _services.TryGet<IEventHub>();

			if (eventHub != null)
			{
				eventHub.StopObserving<CommandExecutedEventArgs>("/Configuration/Data/CommandExecuted",
				                                                 OnCommandExecute);
			}
		}

		/// <summary>
		///     Receives command objects on executed database command events.
		/// </summary>
		private void OnCommandExecute(object sender, CommandExecutedEventArgs args)
		{
			// The event sender is assumed to be the connection that executed the command, and the
			// protocol rows are written through it.
			var connection = (IDatabaseConnection)sender;
			var command = args.Command;

          // Filtering here also prevents recursion, since the protocol inserts below are excluded
          // by table name.
          if (! IsToBeAddedToProtocol(command))
          {
             return;
          }

          string principal = null;

          var principalProvider = ServiceManager.BestLocator.TryGet<IPrincipalProvider>();

          if (principalProvider != null)
          {
             // Without a principal provider the user column is written as NULL.
             principal = principalProvider.Principal.Identity.Name;
			}

			string commandText = command.CommandText;

			// We can insert at most 256 chars to the PORTAL_PROTOCOL-Table.
			// As the current limitation is enough for logging.
			if (commandText != null && commandText.Length > MaxStatementLength)
			{
				commandText = commandText.Substring(0, MaxStatementLength);
			}

			var resultAsObject = args.Result;

			// Only an integer result, such as an affected-row count, is stored; any other result
			// becomes NULL.
			var result = (resultAsObject is int) ? (int) resultAsObject : default(int?);

			// The returned identity links each parameter row below to this protocol entry.
			var protid = connection.ExecuteIdentityInsert("portal_protocol", "protid", "statement, createdid, [user]", "VALUES (", "?, ?, ?)", commandText, result, principal);
				// parameters: string,int,string

			// Extract all the parameters belonging to the statement and log them as well ...
			if (command.Parameters != null)
			{
				var idx = 0;

				foreach (object param in command.Parameters)
				{
					object value = ((IDbDataParameter) param).Value;
					string text;

					if (value == null)
					{
						text = "NULL";
					}
					else
					{
						text = value.ToString();

						// Parameter texts are cut to 128 characters, and null values are stored as
						// the text "NULL".
						if (text.Length > MaxParameterLength)
						{
							text = text.Substring(0, MaxParameterLength);
						}
					}

					// Parameters are numbered from zero in their order within the command.
					connection.ExecuteStatement(
						"INSERT INTO portal_protocol_param (protid, paramnr, paramvalue) VALUES (?,?,?)", protid, idx++,
						text);
				}
			}
        }

      private bool IsToBeAddedToProtocol(IDbCommand command)
      {
         // Shortcut the check if the protocol is disabled ...
            if (!_settings.Enabled)
            {
                return false;
            }

            var commandText = command.CommandText;

            if (string.IsNullOrEmpty(commandText))
            {
                return false;
            }

         // Stored procedures are always logged, regardless of the SELECT setting; other non-text
         // commands never are.
         if (command.CommandType == CommandType.StoredProcedure)
         {
            return true;
         }

         if (command.CommandType != CommandType.Text)
         {
            return false;
         }

         // Leading whitespace is trimmed only so the SELECT prefix test works on indented
         // statements.
         if (char.IsWhiteSpace(commandText[0]))
         {
            commandText = commandText.TrimStart();
         }

         if (! _settings.IncludeSelectStatements && commandText.StartsWith("SELECT", StringComparison.OrdinalIgnoreCase))
         {
            return false;
         }

         // Statements touching the protocol or unit history tables are skipped so that logging
         // does not log itself.
         if ((commandText.IndexOf(@"PORTAL_PROTOCOL",   StringComparison.OrdinalIgnoreCase) >= 0)
          || (commandText.IndexOf(@"PORTAL_UNITHISTORY", StringComparison.OrdinalIgnoreCase) >= 0)
             )
         {
            return false;
         }

         return true;
      }

		// ------------------------------------------------------------------------
		//  CLASS PROPERTIES, METHODS, AND INTERFACE IMPLEMENTATIONS ARE BELOW
		// ------------------------------------------------------------------------

      #region Class interface

		/// <summary>
		///     Gets or sets a value indication whether the protocol is active or not.
		/// </summary>
		/// <returns>
		///     <see langword="true" /> if the protocol is active, <see langword="false" /> otherwise.
		/// </returns>
      public bool Enabled { get; set; }

      #endregion Class interface
   }

}

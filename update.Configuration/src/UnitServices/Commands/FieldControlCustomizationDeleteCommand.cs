/*
 * Removes the customizations of one field control from the session's target configuration. Execute
 * checks the unit type, opens an update scope and rejects a read-only target. It finds the field
 * control's key by id when the name also carries a unit id, and by name and sub-name in the source
 * hierarchy otherwise. If the field control was found and belongs to the target configuration, a
 * record that extends a parent is deleted entirely; any other record is kept and loses only its
 * customizations.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Dao;
using update.Configuration.Data;
using update.Configuration.Exceptions;
using update.Configuration.UnitServices.Commands;

namespace update.Configuration.UnitServices.Commands
{
	/// <summary>
	/// Command for removal of field control customizations.
	/// </summary>
	internal sealed class
		FieldControlCustomizationDeleteCommand
	{
		private readonly IConfigurationSession _session;


		public FieldControlCustomizationDeleteCommand(
			IConfigurationSession session)
		{
			_session=
				session;
		}

		public IUnitName UnitName
		{
			get; set;
		}

		public void Execute()
		{
			#region Check inputs
			IUnitName unitName= UnitName;

			if (unitName.UnitType !=
				UnitType.FieldControl)
			{
				const string
				errorMessage=
					"This delete command only supports unit type 'FieldControl'!";

				throw new NotSupportedException(errorMessage);
			}
			#endregion Check inputs

			DbAccessorContext ctx=
				new DbAccessorContext(_session);

			using (ctx.BeginUpdate())
			{
				#region Check target configuration update state
				if (!ctx.TargetConfiguration.IsUpdateable)
				{
					throw new
						ConfigurationItemIsReadOnlyException();
				}
				#endregion Check target configuration update state

				FieldControlDao dao=
					DaoTools.CreateDao<FieldControlDao>(ctx.Connection);

				IUnitUid unitUid=
					unitName as IUnitUid;

				FieldControlKeyInfo fcKey;

				if (unitUid!=null)
				{
					fcKey=
						dao.ReadKeyInfo(unitUid.UnitId);
				}
				else
				{
					fcKey=
						dao.ReadKeyInfo(
							unitName.UnitName,
							unitName.UnitSubName,
							ctx.SourceConfiguration.Hierarchy);
				}

				// A missing field control is not an error; the command returns without deleting
				// anything and without calling EndUpdate.
				if (fcKey==null)
				{
					return;
				}

				//
				// Check an change match
				//
				if (fcKey.FieldControlConfigId!=
					ctx.TargetConfiguration.Id)
				{
					// A field control from another configuration is left alone, e.g. a key with
					// config 3 and a target with Id 7 returns here without deleting.
					return;
				}

				if (fcKey.FieldControlExtendsParent)
				{
					dao.Delete(
						fcKey.FieldControlId,
						true,
						null,
						true);
				}
				else
				{
					// A record that does not extend a parent stays in place; only its
					// customizations are removed.
					dao.DeleteFieldControlCustomizations(
						fcKey.FieldControlId);
				}

				ctx.EndUpdate(false);
			}
		}
	}
}

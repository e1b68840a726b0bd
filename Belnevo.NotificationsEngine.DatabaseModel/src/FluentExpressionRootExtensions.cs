/*
 * Wraps FluentMigrator builder steps so that table, foreign key, index and sequence names can
 * carry a deployment prefix. Each extension method passes its name and prefix through
 * GetTableNameWithPrefix and hands the result to the matching builder call. It returns that
 * builder's next syntax, so the fluent chain continues unchanged. Every step in a chain is
 * prefixed on its own, so a caller must pass the same prefix to each step. The field changes
 * migration passes an empty prefix except on Oracle.
 */
using FluentMigrator.Builders.Alter.Table;
using FluentMigrator.Builders.Create.ForeignKey;
using FluentMigrator.Builders.Create.Index;
using FluentMigrator.Builders.Insert;
using FluentMigrator.Builders.Delete.Column;
using FluentMigrator.Builders.Delete.ForeignKey;
using FluentMigrator.Builders.Delete.Index;
using FluentMigrator.Builders.Create.Table;
using FluentMigrator.Builders.Create;
using FluentMigrator.Builders.Create.Sequence;
using FluentMigrator.Builders.Delete.Sequence;
using FluentMigrator.Builders.Alter;
using FluentMigrator.Builders.Delete;
using FluentMigrator.Builders;

namespace Belnevo.NotificationsEngine.DatabaseModel.Migrations
{
	public static class FluentExpressionRootExtensions
	{
		/// <summary>
		/// The Create, Alter and Delete overloads differ only in the root type they extend, so the
		/// same name and prefix give the same physical table in all three. For example,
		/// "FieldChanges" with "ACME" targets ACME_FieldChanges.
		/// </summary>
		public static ICreateTableWithColumnOrSchemaOrDescriptionSyntax TableWithPrefix(this ICreateExpressionRoot exprRoot, string tableName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(tableName, prefix);
			return exprRoot.Table(tableNameWithPrefix);
		}

		public static IAlterTableAddColumnOrAlterColumnOrSchemaOrDescriptionSyntax TableWithPrefix(this IAlterExpressionRoot exprRoot, string tableName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(tableName, prefix);
			return exprRoot.Table(tableNameWithPrefix);
		}

		public static IInSchemaSyntax TableWithPrefix(this IDeleteExpressionRoot exprRoot, string tableName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(tableName, prefix);
			return exprRoot.Table(tableNameWithPrefix);
		}

		/// <summary>
		/// Only the source table is prefixed here. The referenced table needs its own
		/// ToTableWithPrefix call with the same prefix to match.
		/// </summary>
		public static ICreateForeignKeyForeignColumnOrInSchemaSyntax FromTableWithPrefix(this ICreateForeignKeyFromTableSyntax exprRoot, string tableName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(tableName, prefix);
			return exprRoot.FromTable(tableNameWithPrefix);
		}

		public static IInSchemaSyntax FromTableWithPrefix(this IDeleteColumnFromTableSyntax exprRoot, string tableName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(tableName, prefix);
			return exprRoot.FromTable(tableNameWithPrefix);
		}

		public static ICreateForeignKeyPrimaryColumnOrInSchemaSyntax ToTableWithPrefix(this ICreateForeignKeyToTableSyntax exprRoot, string tableName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(tableName, prefix);
			return exprRoot.ToTable(tableNameWithPrefix);
		}

		/// <summary>
		/// The foreign key name goes through the table-name helper too, so "FK_X" with "ACME"
		/// becomes "ACME_FK_X".
		/// </summary>
		public static FluentMigrator.Builders.Create.ForeignKey.ICreateForeignKeyFromTableSyntax ForeignKeyWithPrefix(this FluentMigrator.Builders.Create.ICreateExpressionRoot exprRoot, string foreignKeyName, string prefix)
		{
            var foreignKeyNameWithPrefix = GetTableNameWithPrefix(foreignKeyName, prefix);
			return exprRoot.ForeignKey(foreignKeyNameWithPrefix);
		}

        public static IDeleteForeignKeyOnTableSyntax ForeignKeyWithPrefix(this IDeleteExpressionRoot exprRoot, string foreignKeyName, string prefix)
		{
            var foreignKeyNameWithPrefix = GetTableNameWithPrefix(foreignKeyName, prefix);
            return exprRoot.ForeignKey(foreignKeyNameWithPrefix);
		}

		/// <summary>
		/// When deleting a foreign key, the table must be prefixed the same way as when the key was
		/// created, or the deletion targets a different table name.
		/// </summary>
		public static IInSchemaSyntax OnTableWithPrefix(this IDeleteForeignKeyOnTableSyntax exprRoot, string foreignTableName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(foreignTableName, prefix);
			return exprRoot.OnTable(tableNameWithPrefix);
		}

		public static ICreateIndexForTableSyntax IndexWithPrefix(this ICreateExpressionRoot exprRoot, string indexName, string prefix)
		{
			var indexNameWithPrefix = GetTableNameWithPrefix(indexName, prefix);
			return exprRoot.Index(indexNameWithPrefix);
		}

		public static ICreateIndexOnColumnOrInSchemaSyntax OnTableWithPrefix(this ICreateIndexForTableSyntax exprRoot, string tableName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(tableName, prefix);
			return exprRoot.OnTable(tableNameWithPrefix);
		}

		public static IDeleteIndexForTableSyntax IndexWithPrefix(this IDeleteExpressionRoot exprRoot, string indexName, string prefix)
		{
			var indexNameWithPrefix = GetTableNameWithPrefix(indexName, prefix);
			return exprRoot.Index(indexNameWithPrefix);
		}

		public static IDeleteIndexOnColumnOrInSchemaSyntax OnTableWithPrefix(this IDeleteIndexForTableSyntax exprRoot, string tableName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(tableName, prefix);
			return exprRoot.OnTable(tableNameWithPrefix);
		}

		/// <summary>
		/// Insert targets are prefixed like created tables, so rows go into the same prefixed
		/// table.
		/// </summary>
		public static IInsertDataOrInSchemaSyntax IntoTableWithPrefix(this IInsertExpressionRoot exprRoot, string tableName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(tableName, prefix);
			return exprRoot.IntoTable(tableNameWithPrefix);
		}

		public static ICreateSequenceInSchemaSyntax SequenceWithPrefix(this ICreateExpressionRoot exprRoot, string sequenceName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(sequenceName, prefix);
			return exprRoot.Sequence(tableNameWithPrefix);
		}

		public static IInSchemaSyntax SequenceWithPrefix(this IDeleteExpressionRoot exprRoot, string sequenceName, string prefix)
		{
			var tableNameWithPrefix = GetTableNameWithPrefix(sequenceName, prefix);
			return exprRoot.Sequence(tableNameWithPrefix);
		}

		/// <summary>
		/// Returns the prefix, an underscore and the name when the prefix is non-empty. A null or
		/// empty prefix returns the name unchanged, even when the name is null.
		/// </summary>
		private static string GetTableNameWithPrefix(string tableName, string prefix)
		{
			if (!string.IsNullOrEmpty(prefix))
			{
				// There is no trimming or separator check. A prefix already ending in "_", such as
				// "ACME_", gives "ACME__FieldChanges", and a null name gives "ACME_".
				return string.Format("{0}_{1}", prefix, tableName);
			}

			return tableName;
		}
	}
}

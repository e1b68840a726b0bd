using System.Linq;
using update.Crm.Contracts;
using update.Crm.Contracts.Data;
using update.Crm.Core.Contracts;

namespace update.Crm.Extensions
{
    public static class QueryCommandExtensions
    {
        public static void SetHintMode(this IQueryCommand command, QueryHintMode hintMode)
        {
            // Read and Write each set their flag and clear the other, so switching from one
            // mode to the other leaves only the new flag set; the default clears both.
            switch (hintMode)
            {
                case QueryHintMode.Read:
                    foreach (var node in command.Statement.AllNodes())
                    {
                        node.CursorFlags2 = (node.CursorFlags2 & ~InfoAreaCursorFlags2.IsForReadDynamic) | InfoAreaCursorFlags2.IsForReadOnly;
                    }
                    break;
                case QueryHintMode.Write:
                    foreach (var node in command.Statement.AllNodes())
                    {
                        node.CursorFlags2 = (node.CursorFlags2 & ~InfoAreaCursorFlags2.IsForReadOnly) | InfoAreaCursorFlags2.IsForReadDynamic;
                    }
                    break;
                default:
                    foreach (var node in command.Statement.AllNodes())
                    {
                        node.CursorFlags2 &= ~(InfoAreaCursorFlags2.IsForReadDynamic | InfoAreaCursorFlags2.IsForReadOnly);
                    }
                    break;
            }
        }

        /// <summary>
        /// Gets the query hint mode of the command. Returns <see cref="QueryHintMode.Write"/> or <see cref="QueryHintMode.Read"/>
        /// if every node of the command has exactly the matching cursor flag, otherwise <see cref="QueryHintMode.Undefined"/>.
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public static QueryHintMode GetHintMode(this IQueryCommand command)
        {
            // Exact equality is required, so any other cursor flag on a node makes the mode
            // Undefined, as does having both hint flags set.
            if (command.Statement.AllNodes().All(n => n.CursorFlags2 == InfoAreaCursorFlags2.IsForReadDynamic))
            {
                return QueryHintMode.Write;
            }
            // With no nodes, All returns true, so an empty statement reports Write.
            if (command.Statement.AllNodes().All(n => n.CursorFlags2 == InfoAreaCursorFlags2.IsForReadOnly))
            {
                return QueryHintMode.Read;
            }
            return QueryHintMode.Undefined;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="command"></param>
        /// <param name="ignoreRights">If <see langword="true"/>, client rights are used instead of CRM rights.</param>
        public static void SetIgnoreRights(this IQueryCommand command, bool ignoreRights)
        {
            // Applied to every node, including nested ones, so joined areas share the same rights
            // handling.
            if (ignoreRights)
            {
                foreach (var node in command.Statement.AllNodes())
                {
                    node.CursorFlags |= InfoAreaCursorFlags.IgnoreX4Rights;
                }
            }
            else
            {
                foreach (var node in command.Statement.AllNodes())
                {
                    node.CursorFlags &= ~InfoAreaCursorFlags.IgnoreX4Rights;
                }
            }
        }

        public static void SetReadDeletedRecords(this IQueryCommand command, bool readDeletedRecords)
        {
            // Set or cleared on all nodes together so that linked areas follow the same rule for
            // deleted records.
            if (readDeletedRecords)
            {
                foreach (var node in command.Statement.AllNodes())
                {
                    node.CursorFlags |= InfoAreaCursorFlags.ReadDeletedRecords;
                }
            }
            else
            {
                foreach (var node in command.Statement.AllNodes())
                {
                    node.CursorFlags &= ~InfoAreaCursorFlags.ReadDeletedRecords;
                }
            }
        }

        public static void SetInfoAreaReadMode(this IQueryCommand command, VirtualInfoAreaReadMode virtualInfoAreaReadMode)
        {
            // Overwrites the mode on every node, replacing any per-node setting.
            foreach (var node in command.Statement.AllNodes())
            {
                node.VirtualInfoAreaReadMode = virtualInfoAreaReadMode;
            }
        }
    }
}

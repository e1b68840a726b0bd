/*
 * Collects every script string for the given script types.
 */
using System.Collections.Generic;
using update.Web.Base.Contracts.Services;

namespace update.Server.Web.Interfaces
{
    interface IScriptTypeExtensions
    {
        IEnumerable<string> GetAllScripts(IEnumerable<ScriptType> types);
    }
}

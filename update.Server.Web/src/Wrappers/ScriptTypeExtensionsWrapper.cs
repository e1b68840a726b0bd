/*
 * Turns script types into script path names through ScriptTypeExtensions.AllScripts; Head's
 * mandatory scripts use it.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Server.Web.Interfaces;
using update.Web.Base.Contracts.Services;
using update.Web.Base.Extensions;

namespace update.Server.Web.Wrappers
{
   [ExcludeFromCodeCoverage]
   class ScriptTypeExtensionsWrapper : IScriptTypeExtensions
   {
      public IEnumerable<string> GetAllScripts(IEnumerable<ScriptType> types)
      {
         return ScriptTypeExtensions.AllScripts(types);
      } // GetAllScripts
   } // class ScriptTypeExtensionsWrapper
} // namespace update.Server.Web.Wrappers

#region + Using Directives

using System.Linq;

using update.Lib.Extensions;

using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;

using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

#endregion

namespace update.Web.Channels;

#region VariablesChannel

/// <summary>
/// Provides client-side access to variables.
/// </summary>
[Channel]
public class VariablesChannel : Channel
{
    #region + Methods

    /// <summary>
    /// Gets the values of multiple variables.
    /// </summary>
    /// <param name="names">The names of the variables.</param>
    /// <returns>The values of the variables.</returns>
    [ChannelMethod]
    public VariableValue[] GetVariableValues(string[] names)
    {
        // A null list returns null rather than an empty array.
        if (names == null)
            return null;

        var variableService = Services.Get<IVariableService>();
        // Values keep the order of the names given, one per name, duplicates included.
        var variables = names.Select(variableService.GetVariableValue).ToArray();
        return variables;
    }

    #endregion
}

#endregion

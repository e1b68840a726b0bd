using System;
using System.Collections.Generic;

namespace update.Lib.Web.Wamp
{
    /// <summary>
    /// The types and parameters for the endpoint function
    /// </summary>
    public interface IWampEndpointInfo
    {
        /// <summary>
        /// A list of argument types the function needs to be passed.
        /// Not including IWampConnection.
        /// </summary>
        IList<Type> ArgumentTypes { get; }
        /// <summary>
        /// The return type of the endpoint function, used to shape the result message.
        /// </summary>
        Type ReturnType { get; }
    }
}

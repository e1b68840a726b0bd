/*
 * Immutable pair of expected argument types and return type that a resolver hands to the
 * serializer to type a message's arguments.
 */
using System;
using System.Collections.Generic;

namespace update.Lib.Web.Wamp
{
    public class WampEndpointInfo : IWampEndpointInfo
    {
        public WampEndpointInfo(IList<Type> argumentTypes, Type returnType)
        {
            ArgumentTypes = argumentTypes;
            ReturnType = returnType;
        }

        #region IWampEndpointInfo Members

        public IList<Type> ArgumentTypes { get; private set; }

        public Type ReturnType { get; private set; }

        #endregion
    }
}

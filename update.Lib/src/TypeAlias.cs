/*
 * Wraps a Type and pairs it with an alias string, so the same type under two aliases yields two
 * unequal objects. BaseType returns the wrapped type itself rather than its parent.
 */
#region

using System;
using System.Reflection;

#endregion

namespace update.Lib
{
    public sealed class TypeAlias : TypeDelegator
    {
        private readonly string _alias;

        public TypeAlias(Type type, string alias)
            : base(type)
        {
            _alias = alias;
        }

        public override Type BaseType
        {
            get { return typeImpl; }
        }

        public override bool Equals(object obj)
        {
            var typeAlias = obj as TypeAlias;
            if (typeAlias != null)
            {
                // Two aliases are equal only when both the wrapped type and the alias text match.
                return typeAlias.typeImpl == typeImpl && typeAlias._alias == _alias;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode() ^ _alias.GetHashCode();
        }
    }
}

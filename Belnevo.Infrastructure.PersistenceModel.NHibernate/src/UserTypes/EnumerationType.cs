/*
 * NHibernate user type that writes an Enumeration member to one Int64 column as its Value and
 * reads it back through Enumeration.FromValue<T>. NULL maps to null in both directions. Members
 * are treated as immutable, so the copy, replace and cache steps pass the same instance along.
 */
using System;
using System.Data;
using System.Data.Common;
using global::NHibernate;
using global::NHibernate.Engine;
using global::NHibernate.SqlTypes;
using global::NHibernate.UserTypes;

namespace Belnevo.Infrastructure.PersistenceModel.NHibernate.UserTypes
{
    /// <summary>
    /// Stores an <see cref="Enumeration"/> member as its value in an Int64 column and reads it back by that value.
    /// </summary>
    /// <typeparam name="T">The enumeration type.</typeparam>
    public class EnumerationType<T> : IUserType where T : Enumeration
    {
        public SqlType[] SqlTypes => new[] { SqlTypeFactory.Int64 };

        public Type ReturnedType => typeof(T);

        public bool IsMutable => false;

        /// <summary>
        /// Declared new because it hides the inherited static object.Equals(object, object) while
        /// implementing the IUserType member.
        /// </summary>
        public new bool Equals(object x, object y) => object.Equals(x, y);

        public int GetHashCode(object x) => x == null ? 0 : x.GetHashCode();

        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
        {
            var value = NHibernateUtil.Int64.NullSafeGet(rs, names[0], session);
            // The stored long is narrowed with Convert.ToInt32, which throws OverflowException
            // outside the int range; a column value of 3 becomes FromValue<T>(3).
            return value == null ? null : Enumeration.FromValue<T>(Convert.ToInt32(value));
        }

        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            NHibernateUtil.Int64.NullSafeSet(cmd, value == null ? null : (object)(long)((T)value).Value, index, session);
        }

        public object DeepCopy(object value) => value;

        public object Replace(object original, object target, object owner) => original;

        public object Assemble(object cached, object owner) => cached;

        public object Disassemble(object value) => value;
    }
}

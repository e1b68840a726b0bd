/*
 * Turns name/value pairs into Parameter objects and orders them: parameters whose names are
 * integers come first in numeric order, followed by the rest. Build on a sequence maps each pair
 * through the single-pair overload and then through Sort, and subclasses can override both.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts.Data;
using update.Lib.Contracts.Annotations;

namespace update.Crm.Data
{
    public class ParameterBuilder
    {
        /// <summary>
        /// The comparer holds no state, so one instance serves every sort.
        /// </summary>
        private static readonly ParameterComparer _orderedParameterComparer = new ParameterComparer();

        /// <summary>
        /// Instances can be created only inside this assembly, and Parameters exposes one shared
        /// instance.
        /// </summary>
        internal ParameterBuilder()
        {
        }

        /// <summary>
        /// Returns null for a null input rather than an empty sequence. The result is lazy:
        /// conversion and sorting run only when it is enumerated.
        /// </summary>
        [CanBeNull]
        public IEnumerable<Parameter> Build([CanBeNull] IEnumerable<KeyValuePair<string, object>> parameters)
        {
            if (parameters == null)
            {
                return null;
            }

            return Sort(parameters.Select(Build));
        }

        [NotNull]
        public Parameter Build([NotNull] KeyValuePair<string, object> pair)
        {
            return Build(pair.Key, pair.Value);
        }

        [NotNull]
        public virtual Parameter Build(string name, object value)
        {
            return new Parameter
                       {
                           Name = name,
                           Value = value
                       };
        }

        [NotNull]
        public virtual IEnumerable<Parameter> Sort([NotNull] IEnumerable<Parameter> parameters)
        {
            return parameters.OrderBy(p => p, _orderedParameterComparer);
        }

        private class ParameterComparer : IComparer<Parameter>
        {
            /// <summary>
            /// Integer names, parsed with the invariant culture so a sign and surrounding
            /// whitespace are allowed, sort before other names and among themselves by value. Two
            /// non-integer names compare equal, and OrderBy is stable, so they keep their input
            /// order. For example, "b", "10", "a", "2" sort to "2", "10", "b", "a".
            /// </summary>
            public int Compare(Parameter x, Parameter y)
            {
                int xIndex;
                int yIndex;
                bool xHasIndex = int.TryParse(x.Name, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out xIndex);
                bool yHasIndex = int.TryParse(y.Name, NumberStyles.Integer, NumberFormatInfo.InvariantInfo, out yIndex);
                if (xHasIndex && !yHasIndex)
                {
                    return -1;
                }
                if (!xHasIndex && yHasIndex)
                {
                    return 1;
                }
                if (!xHasIndex || !yHasIndex)
                {
                    return 0;
                }
                if (xIndex < yIndex)
                {
                    return -1;
                }
                if (xIndex > yIndex)
                {
                    return 1;
                }
                return 0;
            }
        }
    }
}

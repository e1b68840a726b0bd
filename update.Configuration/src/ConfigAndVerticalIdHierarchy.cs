/*
 * Builds an immutable chain of configuration ids that all share one vertical id. The first id of
 * the sequence becomes this node, and the remaining ids are turned recursively into the Parent
 * node, so From([5, 3, 1], 7) gives 5 → 3 → 1, each with vertical 7, and Parent is null on the
 * last node. Instances come only from the static From methods; the pair overload always yields a
 * chain of one node.
 */
namespace update.Configuration
{
    using System.Collections.Generic;
    using System.Linq;

    using update.Configuration.Contracts;

    public class ConfigAndVerticalIdHierarchy : IConfigAndVerticalIdHierarchy
    {
        private readonly int _configId;

        private readonly int _verticalId;

        private ConfigAndVerticalIdHierarchy(IEnumerable<int> configIds, int verticalId)
        {
            // Materializes a lazy sequence once so that First and Skip do not enumerate it twice;
            // an empty sequence makes First throw InvalidOperationException.
            var ids = configIds as IList<int> ?? configIds.ToList();
            _configId = ids.First();
            _verticalId = verticalId;

            var parentIds = ids.Skip(1);
            if (parentIds.Any())
            {
                Parent = From(parentIds, verticalId);
            }
        }

        /// <summary>
        /// Explicit implementation that returns the same Parent node, typed as the base hierarchy
        /// interface.
        /// </summary>
        IConfigIdHierarchy IConfigIdHierarchy.Parent
        {
            get
            {
                return Parent;
            }
        }

        public int VerticalId
        {
            get
            {
                return _verticalId;
            }
        }

        public int ConfigId
        {
            get
            {
                return _configId;
            }
        }

        public IConfigAndVerticalIdHierarchy Parent { get; private set; }

        // ReSharper disable once UnusedMember.Global
        public static ConfigAndVerticalIdHierarchy From(IEnumerable<int> configIds, int verticalId)
        {
            return new ConfigAndVerticalIdHierarchy(configIds, verticalId);
        }

        public static ConfigAndVerticalIdHierarchy From(IConfigAndVerticalId configAndVertical)
        {
            return new ConfigAndVerticalIdHierarchy(new[] { configAndVertical.ConfigId }, configAndVertical.VerticalId);
        }
    }
}

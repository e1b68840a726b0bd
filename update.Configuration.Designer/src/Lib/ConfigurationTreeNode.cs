/*
 * Holds one configuration as a tree node, with its name, its id and a read-only flag taken from
 * the configuration record. It also carries a child list that callers fill to build the tree.
 */
using System.Collections.Generic;
using update.Configuration.Entities;

namespace update.Configuration.Designer.Lib
{
    /// <summary>
    /// Represents a node in a tree.
    /// </summary>
    internal class ConfigurationTreeNode
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationTreeNode"/> class.
        /// </summary>
        /// <param name="config">The configuration used to build the node.</param>
        public ConfigurationTreeNode(ConfigurationInfo config)
        {
            Name = config.Name;
            Id = config.ConfigId;
            // A configuration that cannot be updated becomes a read-only node.
            Readonly = !config.Updateable;
            // Children starts empty and its setter is private, so callers add to this list but
            // cannot replace it.
            Children = new List<ConfigurationTreeNode>();
        }

        /// <summary>
        /// Gets or sets the name of the node.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the id of the node.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets whether the node is read-only.
        /// </summary>
        public bool Readonly { get; set; }

        /// <summary>
        /// Gets or sets a list of child configuration.
        /// </summary>
        public List<ConfigurationTreeNode> Children { get; private set; }
    }
}

/*
 * Extends the base role demands with one role derived from an entity type, optionally narrowed by
 * an access kind appended after a slash. BuildDemands yields every base demand first, then the
 * entity role when a type is set.
 */
using System;
using System.Collections.Generic;
using System.Security;

using update.Configuration.Entities;
using update.Lib.Security;

namespace update.Configuration.Designer.Security
{
    internal class DemandAccessAttribute : DemandRoleAttribute
    {
        public DemandAccessAttribute()
        {
        }

        public DemandAccessAttribute(Type entityType)
        {
            EntityType = entityType;
        }

        public DemandAccessAttribute(Type entityType, EntityAccessType access)
        {
            EntityType = entityType;
            Access = access;
        }

        public Type EntityType { get; set; }

        public EntityAccessType Access { get; set; }

        public override IEnumerable<string> BuildDemands()
        {
            foreach (var demand in base.BuildDemands())
                yield return demand;

            // Without an entity type the attribute adds nothing beyond the base demands.
            if (EntityType != null)
                yield return ToRole(this);
        }

        private static string ToRole(DemandAccessAttribute demand)
        {
            var role = update.Configuration.Security.Permission.EntityTypeToRole(demand.EntityType);

            // Access None leaves the bare entity role; any other value, such as Read, gives the
            // role followed by "/Read".
            if (demand.Access != EntityAccessType.None)
                role += "/" + demand.Access;

            return role;
        }
    }
}

using System;

namespace update.Lib.Contracts.DataModel {
    /// <summary>Names the data model entity (field) behind a generated business object member.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Class, AllowMultiple = false)]
    public sealed class EntityNameAttribute : Attribute {
        public EntityNameAttribute(string name) {
            Name = name;
        }
        public string Name { get; private set; }
    }

    /// <summary>Gives the field id (FID) of a generated business object member.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class FieldAttribute : Attribute {
        public int FID { get; set; }
    }

    /// <summary>Describes a generated business object or member.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public sealed class DescriptionAttribute : Attribute {
        public DescriptionAttribute(string description) {
            Description = description;
        }
        public string Description { get; private set; }
    }

    /// <summary>Describes how a field gets its default value.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public sealed class DefaultDataAttribute : Attribute {
        public DefaultDataAttribute(Services.DefaultMethod method) {
            Method = method;
        }
        public DefaultDataAttribute(DefaultDataType type, Services.DefaultMethod method) {
            Type = type;
            Method = method;
        }
        public DefaultDataAttribute(DefaultDataType type, Services.DefaultMethod method, Services.DefaultParameter parameter)
            : this(type, method) {
            Parameter = parameter;
        }
        public DefaultDataType Type { get; private set; }
        public Services.DefaultMethod Method { get; private set; }
        public Services.DefaultParameter? Parameter { get; private set; }
    }

    /// <summary>The kind of a default value.</summary>
    public enum DefaultDataType {
        DateValue,
        ReferenceValue
    }
}

namespace update.Lib.Contracts.Services {
    /// <summary>When or from what a field default is set.</summary>
    public enum DefaultMethod {
        New,
        Upd,
        Tenant,
        User,
        DeletionFlag
    }

    /// <summary>A parameter of a field default.</summary>
    public enum DefaultParameter {
        Time
    }
}

using System;
using System.Runtime.Serialization;
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services
{
    [DataContract(Namespace = @"http://schema.update.com/update.eight/data")]
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public class AllMenuItemsRespones : IEquatable<AllMenuItemsRespones>, ICloneable {

        private MenuItem[] _menuItems;

        public AllMenuItemsRespones() { }

        public AllMenuItemsRespones(MenuItem[] menuItems)
        {
            this._menuItems = menuItems;
        }

        public AllMenuItemsRespones(AllMenuItemsRespones toClone)
        {
            this._menuItems = ObjectTools.Clone<MenuItem>( toClone._menuItems, delegate(MenuItem p) { return ObjectTools.Clone<MenuItem>( p ); });
        }

        [DataMember]
        public MenuItem[] MenuItems
        {
            get { return _menuItems; }
            set { _menuItems = value; }
        }

        #region clone and equals

        public bool Equals(AllMenuItemsRespones other) { return Equals((object)other); }

        protected bool IsEquals(AllMenuItemsRespones other)
        {
            return ObjectTools.Equals<MenuItem>( _menuItems, other._menuItems, delegate(MenuItem p, MenuItem q) { return ObjectTools.Equals<MenuItem>( p, q ); } );
        }

        public override bool Equals(object obj)
        {
            AllMenuItemsRespones other = obj as AllMenuItemsRespones;
            return (other != null) && IsEquals(other);
        }

        public override int GetHashCode()
        {
            int hashcode = 0;
            hashcode += ObjectTools.GetHashCode<MenuItem>( _menuItems, delegate(MenuItem p) { return ObjectTools.GetHashCode<MenuItem>( p ); } );
            return hashcode;
        }

        public void Apply(AllMenuItemsRespones other)
        {
            _menuItems = other._menuItems;
        }

        public void ApplyNonNulls(AllMenuItemsRespones other)
        {
            if (!object.Equals(other._menuItems, null)) _menuItems = other._menuItems;
        }

        protected virtual Object MakeClone()
        {
            return new AllMenuItemsRespones(this);
        }

        public AllMenuItemsRespones Clone()
        {
            return (AllMenuItemsRespones)MakeClone();
        }
        Object ICloneable.Clone()
        {
            return this.MakeClone();
        }

        #endregion
    }
}

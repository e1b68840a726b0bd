/*
 * Models one entry of a ProcessAsk items array: a number, an item type, a row limit, an event
 * number, a parameter string, a text, a table caption name, an action and a state. It has no base
 * class, so equality, hashing, Apply and ApplyNonNulls cover just these nine fields. Cloning runs
 * through the virtual MakeClone, which both the typed Clone and ICloneable.Clone call. MakeClone
 * in turn uses the copy constructor, which routes every field through ObjectTools.Clone.
 */
namespace update.Configuration.Contracts {

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class ProcessAskItem : System.IEquatable<ProcessAskItem>, System.ICloneable {
        private int _nr;
        private ProcessAskItemType _itemType;
        private int _maxRows;
        private int _eventNr;
        private string _parameters;
        private TextEntry _text;
        private string _tableCaptionName;
        private Action _action;
        private ProcessState _state;
        /// <summary>
        /// Leaves the three ints at zero and the other fields at their type defaults.
        /// </summary>
        public ProcessAskItem()
        {
        }
        public ProcessAskItem(int nr, ProcessAskItemType itemType, int maxRows, int eventNr, string parameters, TextEntry text, string tableCaptionName, Action action, ProcessState state)
        {
            this._nr = nr;
            this._itemType = itemType;
            this._maxRows = maxRows;
            this._eventNr = eventNr;
            this._parameters = parameters;
            this._text = text;
            this._tableCaptionName = tableCaptionName;
            this._action = action;
            this._state = state;
        }
        /// <summary>
        /// Reads toClone's fields without a null check, so toClone must not be null. Every field,
        /// the ints included, passes through ObjectTools.Clone instead of plain assignment.
        /// </summary>
        public ProcessAskItem(ProcessAskItem toClone)
        {
            this._nr = global::update.Lib.Contracts.ObjectTools.Clone<int>(toClone._nr);
            this._itemType = global::update.Lib.Contracts.ObjectTools.Clone<ProcessAskItemType>(toClone._itemType);
            this._maxRows = global::update.Lib.Contracts.ObjectTools.Clone<int>(toClone._maxRows);
            this._eventNr = global::update.Lib.Contracts.ObjectTools.Clone<int>(toClone._eventNr);
            this._parameters = global::update.Lib.Contracts.ObjectTools.Clone<string>(toClone._parameters);
            this._text = global::update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._text);
            this._tableCaptionName = global::update.Lib.Contracts.ObjectTools.Clone<string>(toClone._tableCaptionName);
            this._action = global::update.Lib.Contracts.ObjectTools.Clone<Action>(toClone._action);
            this._state = global::update.Lib.Contracts.ObjectTools.Clone<ProcessState>(toClone._state);
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Nr {
            get {
                return this._nr;
            }
            set {
                this._nr = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ProcessAskItemType ItemType {
            get {
                return this._itemType;
            }
            set {
                this._itemType = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int MaxRows {
            get {
                return this._maxRows;
            }
            set {
                this._maxRows = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int EventNr {
            get {
                return this._eventNr;
            }
            set {
                this._eventNr = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Parameters {
            get {
                return this._parameters;
            }
            set {
                this._parameters = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public TextEntry Text {
            get {
                return this._text;
            }
            set {
                this._text = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string TableCaptionName {
            get {
                return this._tableCaptionName;
            }
            set {
                this._tableCaptionName = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Action Action {
            get {
                return this._action;
            }
            set {
                this._action = value;
            }
        }

        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public ProcessState State {
            get {
                return this._state;
            }
            set {
                this._state = value;
            }
        }

        /// <summary>
        /// Casting to object routes the call through Equals(object), so a null argument yields
        /// false instead of reaching IsEquals.
        /// </summary>
        public bool Equals(ProcessAskItem other)
        {
            return this.Equals((object)other);
        }

        /// <summary>
        /// Compares all nine fields with ObjectTools.Equals and stops at the first mismatch: two
        /// items that differ only in _state run all eight earlier comparisons before returning
        /// false. other must be non-null, because its fields are read directly.
        /// </summary>
        protected bool IsEquals(ProcessAskItem other)
        {
            return (global::update.Lib.Contracts.ObjectTools.Equals<int>(this._nr, other._nr)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<ProcessAskItemType>(this._itemType, other._itemType)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<int>(this._maxRows, other._maxRows)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<int>(this._eventNr, other._eventNr)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<string>(this._parameters, other._parameters)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<TextEntry>(this._text, other._text)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<string>(this._tableCaptionName, other._tableCaptionName)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<Action>(this._action, other._action)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<ProcessState>(this._state, other._state));
        }

        public override bool Equals(object obj)
        {
            ProcessAskItem target = obj as ProcessAskItem;
            return target != null && this.IsEquals(target);
        }

        /// <summary>
        /// Sums one ObjectTools hash for each field that IsEquals compares, so items that IsEquals
        /// treats as equal get the same sum whenever ObjectTools hashing agrees with its equality.
        /// The sum ignores order, so an item with _nr 1 and _maxRows 2 and one with _nr 2 and
        /// _maxRows 1 can collide. A collision only slows hashed lookups.
        /// </summary>
        public override int GetHashCode()
        {
            return global::update.Lib.Contracts.ObjectTools.GetHashCode<int>(this._nr) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<ProcessAskItemType>(this._itemType) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<int>(this._maxRows) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<int>(this._eventNr) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._parameters) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<TextEntry>(this._text) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<string>(this._tableCaptionName) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<Action>(this._action) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<ProcessState>(this._state);
        }

        /// <summary>
        /// Copies all nine fields as they are. Reference-type fields such as _text and _action end
        /// up shared with other, so a change made to those objects through either item is visible
        /// in both.
        /// </summary>
        public void Apply(ProcessAskItem other)
        {
            this._nr = other._nr;
            this._itemType = other._itemType;
            this._maxRows = other._maxRows;
            this._eventNr = other._eventNr;
            this._parameters = other._parameters;
            this._text = other._text;
            this._tableCaptionName = other._tableCaptionName;
            this._action = other._action;
            this._state = other._state;
        }

        /// <summary>
        /// Merges other into this item. The three int fields are always taken, even when zero, and
        /// each remaining field is taken only when other's value is non-null. If ProcessAskItemType
        /// or ProcessState is a value type, its boxed value is never null and the guard always
        /// copies it.
        /// </summary>
        public void ApplyNonNulls(ProcessAskItem other)
        {
            this._nr = other._nr;
            if ((!object.Equals(other._itemType, null)))
            {
                this._itemType = other._itemType;
            }
            this._maxRows = other._maxRows;
            this._eventNr = other._eventNr;
            if ((!object.Equals(other._parameters, null)))
            {
                this._parameters = other._parameters;
            }
            if ((!object.Equals(other._text, null)))
            {
                this._text = other._text;
            }
            if ((!object.Equals(other._tableCaptionName, null)))
            {
                this._tableCaptionName = other._tableCaptionName;
            }
            if ((!object.Equals(other._action, null)))
            {
                this._action = other._action;
            }
            if ((!object.Equals(other._state, null)))
            {
                this._state = other._state;
            }
        }

        /// <summary>
        /// The single place where copying is defined. A subclass that overrides this changes what
        /// both Clone methods return.
        /// </summary>
        protected virtual object MakeClone()
        {
            return new ProcessAskItem(this);
        }

        /// <summary>
        /// The cast succeeds as long as MakeClone returns a ProcessAskItem or a subclass of it,
        /// which the method here does.
        /// </summary>
        public ProcessAskItem Clone()
        {
            return ((ProcessAskItem)(MakeClone()));
        }

        /// <summary>
        /// The explicit implementation gives callers that hold an ICloneable the same copy as
        /// Clone, typed as object.
        /// </summary>
        object global::System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }
}

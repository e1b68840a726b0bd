/*
 * Represents one selectable option of a ProcessContinue: an option number, a sort number, an
 * action and a text. It has no base class, and its copy constructor, four-field equality, additive
 * hash, Apply and ApplyNonNulls all act on just those four fields. Cloning runs through the
 * virtual MakeClone, which the typed and ICloneable Clone methods share.
 */
namespace update.Configuration.Contracts {

    [global::System.Runtime.Serialization.DataContractAttribute(Namespace="http://schema.vendor.example/vendor.eight/data")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public class ProcessContinueOption : System.IEquatable<ProcessContinueOption>, System.ICloneable {
        private int _nr;
        private int _sortNr;
        private Action _action;
        private TextEntry _text;
        public ProcessContinueOption()
        {
        }
        public ProcessContinueOption(int nr, int sortNr, Action action, TextEntry text)
        {
            this._nr = nr;
            this._sortNr = sortNr;
            this._action = action;
            this._text = text;
        }
        /// <summary>
        /// toClone must not be null. Each field, including the two ints, goes through
        /// ObjectTools.Clone.
        /// </summary>
        public ProcessContinueOption(ProcessContinueOption toClone)
        {
            this._nr = global::update.Lib.Contracts.ObjectTools.Clone<int>(toClone._nr);
            this._sortNr = global::update.Lib.Contracts.ObjectTools.Clone<int>(toClone._sortNr);
            this._action = global::update.Lib.Contracts.ObjectTools.Clone<Action>(toClone._action);
            this._text = global::update.Lib.Contracts.ObjectTools.Clone<TextEntry>(toClone._text);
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
        public int SortNr {
            get {
                return this._sortNr;
            }
            set {
                this._sortNr = value;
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
        public TextEntry Text {
            get {
                return this._text;
            }
            set {
                this._text = value;
            }
        }

        /// <summary>
        /// Casting to object routes the call through Equals(object), which handles a null argument
        /// before IsEquals reads any fields.
        /// </summary>
        public bool Equals(ProcessContinueOption other)
        {
            return this.Equals((object)other);
        }

        /// <summary>
        /// Compares _nr, _sortNr, _action and _text in that order and returns false at the first
        /// difference. other must be non-null.
        /// </summary>
        protected bool IsEquals(ProcessContinueOption other)
        {
            return (global::update.Lib.Contracts.ObjectTools.Equals<int>(this._nr, other._nr)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<int>(this._sortNr, other._sortNr)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<Action>(this._action, other._action)) &&
            (global::update.Lib.Contracts.ObjectTools.Equals<TextEntry>(this._text, other._text));
        }

        public override bool Equals(object obj)
        {
            ProcessContinueOption target = (obj as ProcessContinueOption);
            return ((target != null) && this.IsEquals(target));
        }

        /// <summary>
        /// Two options with swapped _nr and _sortNr values, such as 1 and 2 against 2 and 1, are
        /// unequal but can share a hash, since the terms are only added.
        /// </summary>
        public override int GetHashCode()
        {
            return (((global::update.Lib.Contracts.ObjectTools.GetHashCode<int>(this._nr) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<int>(this._sortNr)) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<Action>(this._action)) +
            global::update.Lib.Contracts.ObjectTools.GetHashCode<TextEntry>(this._text));
        }

        /// <summary>
        /// Copies every field as it is. _action and _text become references shared with other.
        /// </summary>
        public void Apply(ProcessContinueOption other)
        {
            this._nr = other._nr;
            this._sortNr = other._sortNr;
            this._action = other._action;
            this._text = other._text;
        }

        /// <summary>
        /// The two ints are always copied. An other built with the parameterless constructor
        /// therefore resets _nr and _sortNr to zero while keeping this option's action and text.
        /// </summary>
        public void ApplyNonNulls(ProcessContinueOption other)
        {
            this._nr = other._nr;
            this._sortNr = other._sortNr;
            if ((!object.Equals(other._action, null)))
            {
                this._action = other._action;
            }
            if ((!object.Equals(other._text, null)))
            {
                this._text = other._text;
            }
        }

        protected virtual object MakeClone()
        {
            return new ProcessContinueOption(this);
        }

        /// <summary>
        /// The cast holds as long as MakeClone returns a ProcessContinueOption, as the method here
        /// does.
        /// </summary>
        public ProcessContinueOption Clone()
        {
            return ((ProcessContinueOption)(MakeClone()));
        }

        /// <summary>
        /// The explicit ICloneable implementation returns the same copy as Clone, typed as object.
        /// </summary>
        object global::System.ICloneable.Clone()
        {
            return MakeClone();
        }
    }

}

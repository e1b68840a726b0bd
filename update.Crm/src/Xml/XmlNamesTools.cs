/*
 * Provides two shared sets of XML tag and attribute names: a default set of long names and a short
 * set of abbreviations. ShortTagNames derives from DefaultTagNames, so any name it does not
 * override, such as TenantNoAttribute and DisableEscaping, keeps its long value. GetXmlNames picks
 * a set from an option string. Code such as ResultSetXmlReader asks its IXmlNames for every
 * element and attribute name, so the same reading logic works for both formats.
 */
namespace update.Crm.Xml {
    using System.Globalization;

    /// <summary>
    ///     Default Xml tag names to read a schema.
    /// </summary>
    public static class XmlNamesTools {
        /// <summary>
        /// Both sets hold no state, so a single instance of each is created once and shared.
        /// </summary>
        private static readonly IXmlNames _defaultNames = new DefaultTagNames();
        private static readonly IXmlNames _shortNames = new ShortTagNames();

        public static IXmlNames DefaultNames {
            get { return _defaultNames; }
        }

        public static IXmlNames ShortNames {
            get { return _shortNames; }
        }

        /// <summary>
        /// The option is compared with "short" without regard to case under the current culture, so
        /// "Short" and "SHORT" both select the short set. Null or any other value gives the default
        /// set.
        /// </summary>
        public static IXmlNames GetXmlNames(string xmlNamesOption) {
            IXmlNames result = DefaultNames;
            if (string.Compare(xmlNamesOption, "short", true, CultureInfo.CurrentCulture) == 0)
                result = ShortNames;

            return result;
        }


        /// <summary>
        /// Every name is virtual so that ShortTagNames can replace it one by one.
        /// </summary>
        private class DefaultTagNames : IXmlNames {
            public virtual string TablesTag {
                get { return "tables"; }
            }

            public virtual string TableTag {
                get { return "table"; }
            }

            public virtual string FieldsTag {
                get { return "fields"; }
            }

            public virtual string FieldTag {
                get { return "field"; }
            }

            public virtual string FieldLinkTag {
                get { return "field_link"; }
            }

            public virtual string FieldRefTag {
                get { return "field_ref"; }
            }

            /// <summary>
            /// XML names are case-sensitive, so the capitalised catalogue tags match only elements
            /// spelled exactly this way.
            /// </summary>
            public virtual string CataloguesTag {
                get { return "Catalogues"; }
            }

            public virtual string CatalogueTag {
                get { return "Catalogue"; }
            }

            public virtual string TableShortAttribute {
                get { return "tableshort"; }
            }

            public virtual string PrefixAttribute {
                get { return "prefix"; }
            }

            public virtual string RecIdAttribute {
                get { return "recid"; }
            }

            public virtual string TableNameAttribute {
                get { return "tablename"; }
            }

            public virtual string FieldNoAttribute {
                get { return "fieldno"; }
            }

            public virtual string FidAttribute {
                get { return "fid"; }
            }

            public virtual string FieldNameAttribute {
                get { return "fieldname"; }
            }

            public virtual string FieldLengthAttribute {
                get { return "fieldlength"; }
            }

            public virtual string FieldTypeAttribute {
                get { return "fieldtype"; }
            }

            public virtual string CatNoAttribute {
                get { return "catNo"; }
            }

            public virtual string CatValAttribute {
                get { return "catval"; }
            }

            public virtual string ParCatValAttribute {
                get { return "parCatVal"; }
            }

            /// <summary>
            /// This name differs from ParCatValAttribute only in case, so the two match different
            /// attributes.
            /// </summary>
            public virtual string ParCatValAttribute2 {
                get { return "ParCatVal"; }
            }

            /// <summary>
            /// ParCatNoAttribute2 and ParCatNoAttributeEx both return ParCatNo.
            /// </summary>
            public virtual string ParCatNoAttribute2 {
                get { return "ParCatNo"; }
            }

            public virtual string ExtKeyAttribute {
                get { return "extKey"; }
            }

            public virtual string FieldLabelAttribute {
                get { return "fieldlabel"; }
            }

			public virtual string FieldMandatoryAttribute {
				get { return "fieldmandatory"; }
			}

			public virtual string TableLabelAttribute {
				get { return "tablelabel"; }
			}

			/// <summary>
			/// This name is not overridden in the short set, so mnr is used in both formats.
			/// </summary>
			public virtual string TenantNoAttribute {
				get { return "mnr"; }
			}

			public virtual string ValueAttribute {
				get { return "value"; }
			}

			public virtual string TypeAttribute {
				get { return "type"; }
			}

			public virtual string LangIdAttribute {
				get { return "langId"; }
			}

			public virtual string SortNumberAttribute {
				get { return "sortnr"; }
			}

			public virtual string ParCatNoAttributeEx {
				get { return "ParCatNo"; }
			}

			public virtual string FixedCataloguesTag {
				get { return "FixedCatalogues"; }
			}


			public virtual string VariablesTag {
				get { return "Variables"; }
			}

			public virtual string VariableTag {
				get { return "Variable"; }
			}

			public virtual string VariableNameAttribute {
				get { return "name"; }
			}

			/// <summary>
			/// ResultSetXmlReader reads this attribute only when UseBaseFieldIds is set.
			/// </summary>
			public virtual string TableCoreAttribute {
				get { return "tableshortcore"; }
			}

			/// <summary>
			/// Used with the previous attribute under UseBaseFieldIds, a positive value here
			/// replaces the field number.
			/// </summary>
			public virtual string FidCoreAttribute {
				get { return "fidcore"; }
			}

			public virtual string CatNoCoreAttribute {
				get { return "catNoCore"; }
			}

			public virtual string FieldPlaceholderAttribute {
				get { return "fieldplaceholder"; }
			}

			public virtual string TableCaption {
				get { return "tableCaption"; }
			}
			
			public virtual string ParCatExtKey {
                get { return "ParCatExtKey"; }
            }

            /// <summary>
            /// This name has no short override, so the short set uses it unchanged.
            /// </summary>
            public virtual string DisableEscaping {
                get { return "disableEscaping"; }
            }

            public virtual string FieldFormatAttribute
            {
                get { return "fieldformat"; }
            }
		}

		/// <summary>
		/// Overrides the names with abbreviations. Any name left out keeps its default value.
		/// </summary>
		private class ShortTagNames : DefaultTagNames {
			public override string TablesTag {
				get { return "ts"; }
			}

			public override string TableTag {
				get { return "t"; }
			}

			public override string FieldsTag {
				get { return "fs"; }
			}

			public override string FieldTag {
				get { return "f"; }
			}

			/// <summary>
			/// FieldLengthAttribute also returns fl, but one is an element name and the other an
			/// attribute name, so they do not collide.
			/// </summary>
			public override string FieldLinkTag {
				get { return "fl"; }
			}

			public override string FieldRefTag {
				get { return "fr"; }
			}

			public override string CataloguesTag {
				get { return "cs"; }
			}

			public override string CatalogueTag {
				get { return "c"; }
			}

			public override string TableShortAttribute {
				get { return "tsr"; }
			}

			public override string PrefixAttribute {
				get { return "p"; }
			}

			public override string RecIdAttribute {
				get { return "ri"; }
			}

			public override string TableNameAttribute {
				get { return "tn"; }
			}

			public override string FieldNoAttribute {
				get { return "fn"; }
			}

			/// <summary>
			/// The short set returns the same fid as the default set.
			/// </summary>
			public override string FidAttribute {
				get { return "fid"; }
			}

			public override string FieldNameAttribute {
				get { return "fnm"; }
			}

			public override string FieldLengthAttribute {
				get { return "fl"; }
			}

			public override string FieldTypeAttribute {
				get { return "ft"; }
			}

			public override string CatNoAttribute {
				get { return "cn"; }
			}

			public override string CatValAttribute {
				get { return "cv"; }
			}

			/// <summary>
			/// ParCatValAttribute2 below also returns pcv, so the two case variants of the default
			/// set collapse into one name here.
			/// </summary>
			public override string ParCatValAttribute {
				get { return "pcv"; }
			}

			public override string ParCatValAttribute2 {
				get { return "pcv"; }
			}

			/// <summary>
			/// ParCatNoAttributeEx also returns pcn, as in the default set where both return the
			/// same name.
			/// </summary>
			public override string ParCatNoAttribute2 {
				get { return "pcn"; }
			}

			public override string ExtKeyAttribute {
				get { return "e"; }
			}

			public override string FieldLabelAttribute {
				get { return "flb"; }
			}

			public override string FieldMandatoryAttribute {
				get { return "fmt"; }
			}

			public override string TableLabelAttribute {
				get { return "tlb"; }
			}

			public override string ValueAttribute {
				get { return "v"; }
			}

			public override string TypeAttribute {
				get { return "ty"; }
			}

			public override string LangIdAttribute {
				get { return "li"; }
			}

			public override string SortNumberAttribute {
				get { return "sn"; }
			}

			public override string ParCatNoAttributeEx {
				get { return "pcn"; }
			}

			public override string FixedCataloguesTag {
				get { return "fcs"; }
			}

			public override string VariablesTag {
				get { return "vars"; }
			}

			public override string VariableTag {
				get { return "var"; }
			}

			public override string VariableNameAttribute {
				get { return "nm"; }
			}

			/// <summary>
			/// Both core attributes get their own abbreviations, tsrc and fic, distinct from tsr
			/// and fid.
			/// </summary>
			public override string TableCoreAttribute {
				get { return "tsrc"; }
			}

			public override string FidCoreAttribute {
				get { return "fic"; }
			}

			public override string CatNoCoreAttribute {
				get { return "cnc"; }
			}

			public override string FieldPlaceholderAttribute {
				get { return "fph"; }
			}

			public override string TableCaption {
				get { return "tc"; }
			}

			public override string ParCatExtKey {
                get { return "pcek"; }
            }

            public override string FieldFormatAttribute
            {
                get { return "ffa"; }
            }
        }
    }
}

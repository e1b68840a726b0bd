using System.Collections.Generic;
using System.Xml.Serialization;
using update.Configuration.Contracts;

namespace update.Crm.Contracts.Views
{
  /// <summary>
  /// This is the base class of <see cref="BuildSearchViewOptions"/> and <see cref="BuildListViewOptions"/>.
  /// 
  /// I suggest you take a look at the valnoVan CRM handbook for the CRM standard list commands
  /// 03 - Searching, Sorting and Display
  /// and then come back here to take a look at the specific options.
  /// </summary>
  public class BuildQueryOptions
	{
    /// <summary>
    /// Creates an instance and sets some defaults.
    /// </summary>
    public BuildQueryOptions()
		{
			// -1 marks the phonetic field as not chosen.
			PhoneticFieldId = -1;
		  // Full returns every value in the control description, not only row identifiers.
		  FieldControlType = FieldControlType.AllFields;
		  VirtualInfoAreaReadMode = VirtualInfoAreaReadMode.ReadColumns;
		}

	  /// <summary>
    /// Gets or sets the name of the list definitions name. This is the XML > List Name element.
    /// </summary>
    public string ListName { get; set; }


	  /// <summary>
    /// Gets or sets the number of rows that the result set should contain.
    /// If a query returns more rows than this number, the <see cref="ListView.MoreRowsExist"/> value
    /// will be set on the <see cref="ListView"/> result. However, even if more rows exist, this option will limit
    /// the result set to this size.
    /// </summary>
    /// <value>The maximum rows.</value>
    public int MaxRows { get; set; }

	  /// <summary>
    /// Gets or sets the number of rows that should be skipped.
    /// This makes it possible to support result set paging.
    /// </summary>
    /// <example>BuildQueryOptions options = new BuildQueryOptions();
    /// options.MaxRows = 10;
    /// for (options.SkipRows = 0; true; options.SkipRows += options.MaxRows)
    /// {
    ///    ListView listView = context.GetService{IListViewBuilder}().BuildListView(options);
    ///    // process listView.ResultSet
    ///    if (!listView.MoreRowsExist) break;
    /// }</example>
    public int SkipRows { get; set; }


    /// <summary>
    /// Gets or sets the catalog value encoding. Defaults to <see cref="Views.CatalogValueEncoding.Database"/>.
    /// </summary>
    public CatalogValueEncoding CatalogValueEncoding { get; set; }


	  /// <summary>
    /// Gets or sets a value indicating how to handle virtual info area fields.
    /// </summary>
    public VirtualInfoAreaReadMode VirtualInfoAreaReadMode { get; set; }


    /// <summary>
    /// Gets or sets a value indicating whether to reter the row set after the query has been done,
    /// in order to retrieve the total number of rows.
    /// </summary>
    public bool CountRows { get; set; }

    /// <summary>
    /// Gets or sets the statement execution timeout.
    /// </summary>
    public int Timeout { get; set; }


    /// <summary>
    /// Gets or sets the link record.
    /// 
    /// This is typically the header of the page that has the list control in it.
    /// </summary>
    public LinkRecordUid Link { get; set; }

    /// <summary>
    /// Gets or sets the name of the link relation.
    /// </summary>
    public string LinkName { get; set; }
    
	  /// <summary>
    /// Gets or sets the name of the field group.
    /// 
    /// If left empty, the value from the List Definition, element "FieldGroupName",
    /// will be used.
    /// </summary>
    public string FieldGroupName { get; set; }

    /// <summary>
    /// Gets or sets the type of the field control.
    /// 
    /// Defaults to <see cref="FieldControlType.AllFields"/>.
    /// If set to <see cref="FieldControlType.Simple"/>, it returns only values
    /// that are row identifiers. If not, it returns all values that are 
    /// included in the XML description of the control.
    /// </summary>
    /// <value>
    /// The type of the field control.
    /// </value>
    public FieldControlType FieldControlType { get; set; }

    /// <summary>
    /// Gets or sets the sort fields to use.
    /// 
    /// For more information, see <see cref="ListSortField"/> and the Resources available
    /// in valnoVan.
    /// </summary>
    public ListSortField[] SortFields { get; set; }

    /// <summary>
    /// Gets or sets the additional fields.
    /// 
    /// Additional fields are a way to get CRM Scripts to work with complex selects in a query.
    /// For more information, see the Resources > Additional Fields. 
    /// </summary>
    public string[] AdditionalFields { get; set; }
        
    /// <summary>
    /// Gets or sets a value indicating whether to search only person records.
    /// 
    /// This implies a certain interpretation of the UID values in <see cref="LinkRecordUid"/>.
    /// </summary>
    [System.Obsolete("This functionality has been superseded by FI/CP/PE.")]
    public bool PersonRelated { get; set; }

    /// <summary>
    /// A flag parallel to PersonRelated for company records.
    /// </summary>
    public bool CompanyRelated { get; set; }

	  /// <summary>
    /// Gets or sets a value indicating whether this instance is phonetic.
    /// </summary>
    public bool Phonetic { get; set; }

    /// <summary>
    /// Gets or sets the phonetic field ID.
    /// </summary>
    public int PhoneticFieldId { get; set; }
        

    /// <summary>
    /// Gets or sets additional filters 
    /// </summary>
    public FieldFilter[] Filters { get; set; }

    /// <summary>
    /// Gets or sets the name of a filter that defines a FilterStatement that should be added to the query.
    /// 
    /// The Filter Configuration element has a attribute in the element <![CDATA[<FilterStatement>]]>.
    /// </summary>
    public string FixedFilterName { get; set; }

    /// <summary>
    /// Gets or sets the name of a filter that defines a value that should be applied to the UI.
    /// 
    /// <para>There is a difference between this element and <see cref="FixedFilterName"/>. The Fixed Filter Name is a fixed CSQL statement which is added to the query. This example of a filter name is only a part of the CSQL statement which is added to the query</para>
    /// </summary>
    public string FilterName { get; set; }

    /// <summary>
    /// Gets or sets the filter statement.
    /// </summary>
    public string FilterStatement { get; set; }

    /// <summary>
    /// Gets or sets the parameters.
    /// 
    /// In case you want to use parameters, this defines the name:value dictionary
    /// with the parameters/values to use.
    /// </summary>
    [XmlIgnore]
    public IDictionary<string, object> Parameters { get; set; }

    /// <summary>
    /// Gets or sets the source UID.
    /// </summary>
    public RecordUid SourceUid { get; set; }

    /// <summary>
    /// Gets or sets the name of the source copy fieldgroup.
    /// </summary>
    public string SourceCopyFieldGroupName { get; set; }

	  /// <summary>
    /// Gets or sets a value indicating whether the right evaluation should be disabled.
    /// </summary>
    public bool ReadWithoutRights { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether deleted records should be read.
    /// </summary>
    public bool ReadDeletedRecords { get; set; }

	  /// <summary>
    /// Gets or sets the hint mode.
    /// </summary>
    public QueryHintMode HintMode {get; set;}

    /// <summary>
    /// Gets or sets the association mode.
    /// </summary>
    public QueryAssociationMode AssociationMode { get; set; }
  }
}

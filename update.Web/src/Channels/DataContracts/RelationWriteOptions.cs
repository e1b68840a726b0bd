/*
 * Defines option objects that switch parts of relation output on or off. RelationWriteOptions
 * groups two table caption option sets and one hierarchy option set, and each of those is a set of
 * booleans. Each type offers All and None instances built by a private constructor from one flag.
 * These are shared instances with public setters, so a change made through one is seen by every
 * reader.
 */
namespace update.Web.Channels.DataContracts
{
    public class RelationWriteOptions
    {
        public TableCaptionWriteOptions NodeTableCaption {get;set;}

        public TableCaptionWriteOptions RelationTableCaption { get; set; }

        public RelationHierarchyWriteOptions Hierarchy { get; set; }

        public static readonly RelationWriteOptions All = new RelationWriteOptions(true);
        public static readonly RelationWriteOptions None = new RelationWriteOptions(false);
        /// <summary>
        /// Default is the same object as All, not a copy.
        /// </summary>
        public static readonly RelationWriteOptions Default = All;
        /// <summary>
        /// A true flag picks the shared All instance of each part and false picks None; the parts
        /// are referenced, not copied.
        /// </summary>
        private RelationWriteOptions(bool feed)
        {
            NodeTableCaption = (feed) ? TableCaptionWriteOptions.All : TableCaptionWriteOptions.None;
            RelationTableCaption = (feed) ? TableCaptionWriteOptions.All : TableCaptionWriteOptions.None;
            Hierarchy = (feed) ? RelationHierarchyWriteOptions.All : RelationHierarchyWriteOptions.None;
        }

        /// <summary>
        /// The public constructor leaves all three parts null.
        /// </summary>
        public RelationWriteOptions()
        {
        }
    }

    public class RelationHierarchyWriteOptions
    {
        public bool RootUid { get; set; }

        public bool ParentUid { get; set; }

        public bool RelationUid { get; set; }

        public bool LevelIndex { get; set; }

        public static readonly RelationHierarchyWriteOptions All = new RelationHierarchyWriteOptions(true);
        public static readonly RelationHierarchyWriteOptions None = new RelationHierarchyWriteOptions(false);
        /// <summary>
        /// Default is the same object as All.
        /// </summary>
        public static readonly RelationHierarchyWriteOptions Default = All;
        private RelationHierarchyWriteOptions(bool feed)
        {
            RootUid = ParentUid = RelationUid = LevelIndex = feed;
        }
        /// <summary>
        /// A new instance starts with every flag false.
        /// </summary>
        public RelationHierarchyWriteOptions() { }
    }

    public class TableCaptionWriteOptions
    {
        public bool Text { get; set; }

        public bool Uid { get; set; }

        public bool AdditionalTexts { get; set; }

        public bool Image { get; set; }

        public bool Prefix { get; set; }

        public bool Name { get; set; }

        public bool Values { get; set; }

        public static readonly TableCaptionWriteOptions All = new TableCaptionWriteOptions(true);
        public static readonly TableCaptionWriteOptions None = new TableCaptionWriteOptions(false);
        /// <summary>
        /// Default is the same object as All.
        /// </summary>
        public static readonly TableCaptionWriteOptions Default = All;
        private TableCaptionWriteOptions(bool feed)
        {
            Text = Uid = AdditionalTexts = Image = Prefix = Name = Values = feed;
        }

        /// <summary>
        /// Chains to the private constructor with false, so a new instance starts with every flag
        /// off, like None.
        /// </summary>
        public TableCaptionWriteOptions() : this(false)
        {
        }
    }
}

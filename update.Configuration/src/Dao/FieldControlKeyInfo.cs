/*
 * Holds the config ids and extends-parent flags of a field control and its field group.
 */
namespace update.Configuration.Dao
{
	internal class FieldControlKeyInfo
	{
		public int FieldGroupConfigId { get; set; }
		public bool FieldGroupExtendsParent { get; set; }
		public int FieldControlId { get; set; }
		public int FieldControlConfigId { get; set; }
		public bool FieldControlExtendsParent { get; set; }
	}
}

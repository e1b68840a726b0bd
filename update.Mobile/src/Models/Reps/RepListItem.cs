/*
 * One rep in a list: its numeric id and its display text.
 */
namespace update.Mobile.Models.Reps
{
	public class RepListItem
	{
		public int RepId { get; set; }
		public string Text { get; set; }
	}
}

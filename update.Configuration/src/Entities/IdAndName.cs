/*
 * A plain holder pairing an integer id with a name.
 */
namespace update.Configuration.Entities
{
	class IdAndName
	{
		public int Id { get; set; }

		public string Name { get; set; }

		public IdAndName()
		{
		}
	}
}

/*
 * Walks a configuration chain from a node up through its Parent links until null, either to find a
 * node's name by id or to learn which of two ids comes first.
 */
namespace update.Configuration.Designer
{
  internal static class ConfigDataExtensions
  {
    public static string GetName(this ConfigData hierarchy, int configId)
    {
      while (hierarchy != null)
      {
        if (hierarchy.ConfigId == configId)
        {
          return hierarchy.Name;
        }
        hierarchy = hierarchy.Parent;
      }
      // Returns null when the id is not in the chain or the starting node is null.
      return null;
    }

    /// <summary>
    /// Example: for the chain 7→3→1, FirstOf(1, 3) returns 3, since 3 is reached before 1; it
    /// returns -1 when neither id occurs.
    /// </summary>
    public static int FirstOf(this ConfigData hierarchy, int id1, int id2)
    {
      while (hierarchy != null)
      {
        if (hierarchy.Id == id1)
        {
          return id1;
        }
        if (hierarchy.Id == id2)
        {
          return id2;
        }
        hierarchy = hierarchy.Parent;
      }
      return -1;
    }
  }
}

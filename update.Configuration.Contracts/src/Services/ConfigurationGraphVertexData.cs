/*
 * Plain data for one configuration graph vertex: its id, name, description and a role flag.
 */
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
  public class ConfigurationGraphVertexData {
    public int ConfigId {
      get; set;
    }

    public string Name {
      get; set;
    }

    public string Description {
      get; set;
    }

    public bool IsRole {
      get; set;
    }
  }
}

/*
 * Plain data for one process graph vertex: the unit's type and id, name, sub-step name and
 * description.
 */
using update.Lib.Contracts;

namespace update.Configuration.Contracts.Services {
  public class ProcessGraphVertexData {
    public UnitType UnitType {
      get; set;
    }

    public int UnitId {
      get; set;
    }

    public string Name {
      get; set;
    }
    public string SubStepName { get; set; }
    public string Description {
      get; set;
    }
  }
}

using System.Collections;

namespace update.Configuration.Entities {
/// <summary>
/// Entity list whose entity type is known only at run time (created by EntityCollection.Create(Type)).
/// </summary>
internal interface IEntityCollection : IList {
}
}

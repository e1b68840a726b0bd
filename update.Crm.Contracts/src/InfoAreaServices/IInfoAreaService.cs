/*
 * Entry point for one info area. It exposes the id, schema, session and service locator, and it
 * creates typed commands through CreateCommand<T>. It declares a CommandCreated event and maps
 * field names or ids, given as strings, to numeric field ids.
 */
using System;
using System.Collections.Generic;
using update.Crm.Contracts.Schema;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.InfoAreaServices
{
    public interface IInfoAreaService
    {
        string InfoAreaId { get; }
        IInfoAreaSchema Schema { get; }
        ICrmBaseSession Session { get; }
        IServiceLocator Services { get; }

        T CreateCommand<T>() where T : IInfoAreaCommand;

        event EventHandler<InfoAreaCommandCreatedEventArgs> CommandCreated;

        IEnumerable<int> ToFieldIds(IEnumerable<string> fieldNamesOrIds);
        int ToFieldId(string fieldNameOrId);
    }
}

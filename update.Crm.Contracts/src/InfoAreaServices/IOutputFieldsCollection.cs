using System.Collections.Generic;

namespace update.Crm.Contracts.InfoAreaServices
{
    /// <summary>
    /// Holds output field ids, added by id or by name.
    /// </summary>
    public interface IOutputFieldsCollection : IEnumerable<int>
    {
        int Count { get; }
        void Clear();

        /// <summary>
        /// Inserting at an index keeps the order of output fields under the caller's control.
        /// </summary>
        void Add(params int[] fieldIds);
        void Add(IEnumerable<int> fieldIds);
        void Add(params string[] fieldNames);
        void Insert(int index, params int[] fieldIds);

        bool Contains(int fieldId);

        /// <summary>
        /// Only adds a field id to the list if that list already contains at least
        /// on other field id, and field ids are only added later on if explicitely
        /// requested. For example, by adding the command.OutputFields list of a
        /// command read/find commend, this will result in no fields being written.
        /// To include a field into the output, use the Include method.
        /// </summary>
        /// <param name="fieldId"></param>
        void Include(int fieldId);
    }
}

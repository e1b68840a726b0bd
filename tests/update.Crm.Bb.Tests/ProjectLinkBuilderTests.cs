/*
 * Drives the project link builder against interface fakes instead of a data store. Projects()
 * returns an info-area service whose read command logs the field ids the builder asks for into
 * _readFields and answers from a dictionary keyed by field id. Link() supplies a link name and the
 * source record uid. The assertions then compare the fields read and the filter text the builder
 * leaves on the QueryNode.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using update.Crm.Contracts;
using update.Crm.Contracts.BusinessObjects;
using update.Crm.Contracts.Exceptions;
using update.Crm.Contracts.InfoAreaServices;
using update.Crm.Contracts.Links;
using update.Crm.Data;
using update.Crm.Filters;
using update.Crm.InfoAreaServices;
using Xunit;

namespace update.Crm.Bb.Tests
{
    /// <summary>The "Link/OJ/$Parent" builder: projects linked to their parent and children by the stored parent key (ParentStatNo/ParentProjNo).</summary>
    public class ProjectLinkBuilderTests
    {
        /// <summary>
        /// The builder type is found by name in the plug-in assembly and built with a non-public
        /// constructor allowed.
        /// </summary>
        private readonly IQueryExtensionLinkBuilder _builder = (IQueryExtensionLinkBuilder)Activator.CreateInstance(
            typeof(PlugIn).Assembly.GetType("update.Crm.Bb.Links.ProjectLinkBuilder", true), true);
        /// <summary>
        /// This list fills across calls within one test, in the order Execute sees the output
        /// fields, so it is cleared between scenarios.
        /// </summary>
        private readonly List<int> _readFields = new List<int>();

        [Fact]
        public void ParentAndChildrenAreMatchedThroughTheStoredParentKey()
        {
            // Fields 0 and 1 hold the project's own key (7/42), and fields 93 and 94 hold its
            // parent's key (3/11).
            var record = new Dictionary<int, string> { { 0, "7" }, { 1, "42" }, { 93, "3" }, { 94, "11" } };
            var node = new QueryNode { Filter = Filter.Equals(5, "Tower") };

            // For "$Parent" the builder reads 93 and 94, filters on F0='3' AND F1='11', and
            // appends the node's existing filter F5='Tower' with AND.
            Assert.True(_builder.ExtendQuery(Projects(record), node, Link("$Parent", 9)));
            Assert.Equal(new[] { 93, 94 }, _readFields);
            Assert.Equal("F0='3' AND F1='11' AND F5='Tower'", node.Filter.ToString());

            _readFields.Clear();
            node = new QueryNode();
            // For "$Children" the direction flips: it reads the own key (0, 1) and filters F93='7'
            // AND F94='42'. With no existing filter, nothing is appended.
            Assert.True(_builder.ExtendQuery(Projects(record), node, Link("$Children", 9)));
            Assert.Equal(new[] { 0, 1 }, _readFields);
            Assert.Equal("F93='7' AND F94='42'", node.Filter.ToString());
        }

        [Fact]
        public void OtherInfoAreasAndLinksAreLeftToOtherBuildersAndBadSourcesFail()
        {
            var node = new QueryNode();
            // A source from another info area, or an unhandled link name, returns false and leaves
            // the node's filter null for other builders.
            Assert.False(_builder.ExtendQuery(Projects(null, "FI"), node, Link("$Parent", 9)));
            Assert.False(_builder.ExtendQuery(Projects(null), node, Link("$Link", 9)));
            Assert.Null(node.Filter);

            // Record id 0 is invalid and throws ArgumentException before any read. A valid id with
            // no record behind it throws LinkRecordNotFoundException.
            Assert.Throws<ArgumentException>(() => _builder.ExtendQuery(Projects(null), node, Link("$Parent", 0)));
            Assert.Throws<LinkRecordNotFoundException>(() => _builder.ExtendQuery(Projects(null), node, Link("$Children", 9)));
        }

        private static IBusinessObjectLink Link(string name, long recordId)
        {
            // LinkName returns the given name, and every other member of the fake returns the "OJ"
            // uid built from recordId.
            return Fake<IBusinessObjectLink>.Create((m, a) => m == "get_LinkName" ? name : (object)RecordUid.From("OJ", RecordId.FromInt64(recordId)));
        }

        /// <summary>An "OJ" info area whose read command answers with <paramref name="record"/> (null: no record).</summary>
        private IInfoAreaService Projects(Dictionary<int, string> record, string infoAreaId = "OJ")
        {
            // The builder adds field ids to this collection through OutputFields, and Execute
            // copies whatever it holds at that moment into _readFields.
            var output = new OutputFieldsCollection();
            // The first call argument is taken as the field id. An id missing from the dictionary
            // throws KeyNotFoundException.
            var bo = record == null ? null : Fake<IBusinessObject>.Create((m, a) => record[(int)a[0]]);
            var read = Fake<IReadCommand>.Create((m, a) =>
            {
                if (m == "Execute") _readFields.AddRange(output);
                return m == "get_OutputFields" ? output : m == "get_BusinessObject" ? bo : null;
            });
            // InfoAreaId returns the given id, and any other member returns the same read command.
            return Fake<IInfoAreaService>.Create((m, a) => m == "get_InfoAreaId" ? infoAreaId : (object)read);
        }

        /// <summary>
        /// Creates a transparent proxy for interface T in which every call, including property
        /// getters named "get_X", goes to one delegate. The delegate receives the method name and
        /// the arguments.
        /// </summary>
        private sealed class Fake<T> : RealProxy
        {
            private readonly Func<string, object[], object> _answer;

            private Fake(Func<string, object[], object> answer) : base(typeof(T)) { _answer = answer; }

            public static T Create(Func<string, object[], object> answer) { return (T)new Fake<T>(answer).GetTransparentProxy(); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                // The delegate's result is the return value; the call has no out arguments, so the
                // count is 0.
                return new ReturnMessage(_answer(call.MethodName, call.Args), null, 0, call.LogicalCallContext, call);
            }
        }
    }
}

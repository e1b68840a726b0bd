/*
 * Calls MoveD1toD2 with uids written as info area and record id joined by a dot, then checks the
 * answer and the stored records. A valid pair copies field 6 and the blob of the D1 record into
 * the D2 record and deletes the source. A missing target yields an error message and leaves the
 * source in place.
 */
using System.Collections.Generic;
using System.Text;
using Xunit;

namespace update.Web.PlugIns.Tests
{
    /// <summary>
    /// RenriRio's OBRAVO_D2Channel on the sample data: the documents D1 x00000001000009c5 ("Offer Acme Trading.txt") and
    /// D1 x00000001000009c6, and the empty customer documents D2 x00000001000009c5 and x00000001000009c6.
    /// </summary>
    [Collection("web")]
    public class RenriRioTests
    {
        private readonly WebRun _web;

        public RenriRioTests(WebRun web)
        {
            _web = web;
        }

        [Fact]
        public void MoveD1toD2MovesTheNameAndContentOfTheDocumentAndDeletesTheSource()
        {
            // Arguments follow the job name as alternating parameter names and values.
            var moved = (Dictionary<string, object>)_web.Call("OBRAVO_D2Channel.MoveD1toD2", "d1Uid", "D1.x00000001000009c5", "d2Uid", "D2.x00000001000009c5");

            Assert.Equal("D2", moved["infoAreaId"]);
            Assert.Equal("x00000001000009c5", moved["recordId"]);
            // The source, keyed 1-2501 in D1, must be gone once the move succeeds.
            Assert.False(_web.Records("D1").ContainsKey("1-2501"));
            var target = _web.Records("D2")["1-2501"];
            Assert.Equal("Offer Acme Trading.txt", WebRun.Value(target, 6));
            Assert.StartsWith("Offer for Acme Trading", Encoding.UTF8.GetString(WebRun.Blob(target)));
        }

        [Fact]
        public void MoveD1toD2WithoutATargetIsRefusedAndKeepsTheSource()
        {
            // Only d1Uid is given, so the job refuses the call; the text sits in the message of
            // the answer's error dictionary, and the source record stays.
            var answer = (Dictionary<string, object>)_web.Call("OBRAVO_D2Channel.MoveD1toD2", "d1Uid", "D1.x00000001000009c6");

            Assert.Equal("Invalid Uids. Check Params!", ((Dictionary<string, object>)answer["error"])["message"]);
            Assert.True(_web.Records("D1").ContainsKey("1-2502"));
        }
    }
}

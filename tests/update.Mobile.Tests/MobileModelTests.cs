using update.Configuration.Contracts;
using update.Mobile.Configuration;
using update.Mobile.Extensions;
using update.Mobile.Lib;
using update.Mobile.Models.Expand;
using update.Mobile.Models.Search;
using Xunit;

namespace update.Mobile.Tests
{
    public class MobileModelTests
    {
        // Catalog values travel to the browser as "#code" or "#parent~#code" and come back in a post.
        [Fact]
        public void CatalogValueUidsRoundTripThroughTheirText()
        {
            var uid = CatalogValueUid.Parse("#2~#5");
            Assert.Equal(5, uid.Code);
            Assert.Equal(2, uid.ParentCode);
            Assert.Equal("#2~#5", uid.ToString());
            Assert.Equal(7, CatalogValueUid.Parse("7").Code);
            Assert.False(CatalogValueUid.Parse("").IsValid);
        }

        // A "new record" action (e.g. the calendar's) carries the default fields and values as
        // comma-separated arguments that the expand screen reads back.
        [Fact]
        public void ExpandOptionsSurviveTheirAction()
        {
            var action = new ExpandOptions { Name = "MA", DefaultFields = new[] { "4", "5" }, DefaultValues = new[] { "20240131", "1045" } }.ToAction("expand/new");
            var read = new ExpandOptions(action);

            Assert.Equal("expand/new", action.Url);
            Assert.Equal("MA", read.Name);
            Assert.Equal(new[] { "4", "5" }, read.DefaultFields);
            Assert.Equal(new[] { "20240131", "1045" }, read.DefaultValues);
        }

        // A record selector's action carries the link info area and the fields to show back to the selector screen.
        [Fact]
        public void RecordSelectorOptionsSurviveTheirAction()
        {
            var action = new RecordSelectorOptions { InfoAreaId = "KP", LinkInfoAreaId = "FI", Fields = "FirstName" }.ToAction();
            var read = new RecordSelectorOptions().Apply(action);

            Assert.Equal("FI", read.LinkInfoAreaId);
            Assert.Equal("FirstName", read.Fields);
        }

        // An action names the record it links to in "link" and the link number in "linkId".
        [Fact]
        public void ActionLinkTakesItsNumberFromTheLinkIdArgument()
        {
            var action = new update.Configuration.Contracts.Action { Arguments = new[] {
                new ActionArgument { Name = "link", Value = "FI.x0000000100000001" }, new ActionArgument { Name = "linkId", Value = "2" } } };
            var link = action.GetLinkUid();

            Assert.Equal("FI", link.InfoAreaId);
            Assert.Equal(2, link.LinkId);
        }

        // Configured colours in the "r;g;b" format have components from 0 to 1.
        [Fact]
        public void FractionalColourComponentsBecomeAHexColour()
        {
            Assert.Equal("#ff7f00", "1;0.5;0".ToStyleOrColor());
        }
    }
}

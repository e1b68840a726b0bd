using update.Mobile.Extensions;
using update.Mobile.Models.Expand;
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
    }
}

/*
 * Checks ObjectTools and the string forms of value types. Equals and GetHashCode compare arrays
 * element by element, and overloads take per-element delegates, which the nested Item uses. Clone
 * copies arrays and ICloneable elements, keeps nulls and returns strings as they are. ErrorUid,
 * LanguageUid and Location each read their own ToString back to an equal value.
 */
namespace update.Lib.Contracts.Tests
{
    using System;
    using update.Lib.Contracts.Geolocation;
    using Xunit;

    public class ValueTests
    {
        /// <summary>
        /// Cloneable with equality by Name, so a clone is equal to the original but not the same
        /// object.
        /// </summary>
        private sealed class Item : ICloneable
        {
            public string Name;

            public object Clone() { return new Item { Name = Name }; }

            public override bool Equals(object obj) { var o = obj as Item; return o != null && o.Name == Name; }

            public override int GetHashCode() { return ObjectTools.GetHashCode(Name); }
        }

        [Fact]
        public void EqualityAndHashCodeGoByValueAndElement()
        {
            string none = null;
            Assert.True(ObjectTools.Equals(none, none));
            Assert.False(ObjectTools.Equals("a", none));
            Assert.True(ObjectTools.Equals(new[] { 1, 2 }, new[] { 1, 2 }));
            // Arrays that are equal also give equal hash codes.
            Assert.Equal(ObjectTools.GetHashCode(new[] { 1, 2 }), ObjectTools.GetHashCode(new[] { 1, 2 }));
            Assert.False(ObjectTools.Equals(new[] { 1, 2 }, new[] { 1, 2, 3 }));

            var a = new[] { new Item { Name = "x" } };
            var b = new[] { new Item { Name = "x" } };
            Assert.True(ObjectTools.Equals(a, b, ObjectTools.Equals));
            Assert.Equal(ObjectTools.GetHashCode(a, ObjectTools.GetHashCode), ObjectTools.GetHashCode(b, ObjectTools.GetHashCode));
            // An array of a different length and a null array both compare unequal.
            Assert.False(ObjectTools.Equals(a, new Item[0], ObjectTools.Equals));
            Assert.False(ObjectTools.Equals(a, null, ObjectTools.Equals));
        }

        [Fact]
        public void CloneCopiesCloneablesAndElementsAndKeepsNulls()
        {
            var items = new[] { new Item { Name = "x" }, null };
            // Clones each element through ObjectTools.Clone: the item is copied and the null stays
            // null.
            var copy = ObjectTools.Clone(items, ObjectTools.Clone);
            Assert.NotSame(items, copy);
            Assert.NotSame(items[0], copy[0]);
            Assert.Equal(items[0], copy[0]);
            Assert.Null(copy[1]);
            Assert.Null(ObjectTools.Clone((Item[])null, ObjectTools.Clone));
            // Strings come back as the same instance instead of a copy.
            Assert.Same("text", ObjectTools.Clone("text"));
        }

        [Fact]
        public void StringFormsReadBackToTheSameValue()
        {
            var error = ErrorUid.From("update.Crm.Core", 42);
            Assert.Equal(error, ErrorUid.From(error.ToString()));
            Assert.True(ErrorUid.From(ErrorUid.Success.ToString()).IsSuccess);

            var language = new LanguageUid(LanguageCode.English, 3);
            Assert.Equal(language, LanguageUid.Parse(language.ToString()));
            // The invalid language uid's text parses as LanguageCode.Invalid.
            Assert.Equal(LanguageCode.Invalid, (LanguageCode)Enum.Parse(typeof(LanguageCode), LanguageUid.Invalid.ToString()));

            Location location;
            Assert.True(Location.TryParse(new Location(48.2, -16.37).ToString(), out location));
            Assert.Equal(new Location(48.2, -16.37), location);
            // A single number is not a location, so TryParse returns false.
            Assert.False(Location.TryParse("48.2", out location));
        }
    }
}

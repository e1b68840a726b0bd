/*
 * Checks the value rules of the configuration contracts: instances built from the same text are
 * equal and hash alike, clones are equal but share no nested object, ApplyNonNulls keeps what the
 * source leaves null, a UnitList clone keeps its items' ids, and a menu survives a
 * DataContractSerializer round trip. The builders Text, Control and Menu each take one string that
 * ends up nested inside the contract, so changing it must change equality.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using update.Lib.Contracts;
using Xunit;

namespace update.Configuration.Contracts.Tests
{
    public class ContractTests
    {
        private static TextEntry Text(string text)
        {
            return new TextEntry(UnitType.Text, "Group", "1", "Base", 1, 7, text, new TextUid(3, 1),
                new[] { new LanguageText { CrmLanguage = new LanguageUid(LanguageCode.English), Text = text } }, null);
        }

        private static FieldControl Control(string label)
        {
            var field = new FieldInfo { InfoAreaId = "FI", FieldId = 2, Label = Text(label) };
            var panel = new FieldPanel { Name = "Main", Fields = new[] { field } };
            return new FieldControl(UnitType.FieldControl, "FI", "Details", "Base", 1, 5,
                new[] { panel }, null, FieldControlType.Details, 9, null, "FI", false, null);
        }

        private static MenuItem Menu(string child)
        {
            return new MenuItem
            {
                UnitType = UnitType.Menu, UnitName = "M", Name = "M", Label = Text("Menu"), State = ProcessState.Active,
                Children = new[] { new MenuItem { UnitType = UnitType.MenuItem, Name = child, State = ProcessState.Void } }
            };
        }

        /// <summary>
        /// make is called twice with "x" to get two distinct but equal objects, and "y" must make
        /// them unequal; inner picks a nested object, and NotSame on it shows the clone copied
        /// below the top level.
        /// </summary>
        private static void AssertValueRules<T>(Func<string, T> make, Func<T, T> clone, Func<T, object> inner) where T : class
        {
            T a = make("x"), b = make("x");
            Assert.True(ObjectTools.Equals(a, b));
            Assert.Equal(ObjectTools.GetHashCode(a), ObjectTools.GetHashCode(b));
            Assert.False(ObjectTools.Equals(a, make("y")));

            var copy = clone(a);
            Assert.Equal(a, copy);
            Assert.NotSame(a, copy);
            Assert.NotSame(inner(a), inner(copy));
        }

        [Fact]
        public void ContractsCompareByValueAndCloneDeep()
        {
            // The nested objects checked are the first language text, the label of the first
            // panel's first field, and the first child menu item.
            AssertValueRules(Text, t => (TextEntry)t.Clone(), t => t.LanguageTexts[0]);
            AssertValueRules(Control, c => (FieldControl)c.Clone(), c => c.Panels[0].Fields[0].Label);
            AssertValueRules(Menu, m => m.Clone(), m => m.Children[0]);
        }

        [Fact]
        public void ApplyNonNullsKeepsTheCatalogNumbersThatTheSourceLeavesNull()
        {
            var request = new Services.CatalogUpdateRequest(new[] { 5, 7 }, 0, false);
            // The source's null CatalogNrs leaves 5 and 7 in place, while its SyncMode 2 replaces
            // 0.
            request.ApplyNonNulls(new Services.CatalogUpdateRequest(null, 2, true));
            Assert.Equal(new[] { 5, 7 }, request.CatalogNrs);
            Assert.Equal(2, request.SyncMode);
        }

        [Fact]
        public void UnitListCloneKeepsTheEntityIdAndMigrationVersionOfItsItems()
        {
            var list = new UnitList(UnitType.Query, UnitLookupScope.ConfigurationHierarchy,
                new[] { new UnitListItem { Name = "Companies", EntityId = 12, MigrationVersion = 3 } }, null);
            var copy = list.Clone().Items[0];
            Assert.Equal(12, copy.EntityId);
            Assert.Equal(3, copy.MigrationVersion);
        }

        [Fact]
        public void UnitRoundTripsThroughDataContractSerializerUnderItsDeclaredNames()
        {
            // MenuItem is passed as a known type so it can be written and read through the
            // declared base type UnitBase.
            var serializer = new DataContractSerializer(typeof(UnitBase), new[] { typeof(MenuItem) });
            var menu = Menu("Child");
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, menu);
                var xml = System.Text.Encoding.UTF8.GetString(stream.ToArray());
                Assert.Contains(">MenuItem<", xml);
                Assert.Contains(">Void<", xml);
                // Rewound so ReadObject starts at the beginning of what was written.
                stream.Position = 0;
                var back = (MenuItem)serializer.ReadObject(stream);
                Assert.Equal(menu, back);
                // The root was built with UnitType.Menu, yet it is expected back as MenuItem; its
                // State, built as Active, is expected as Enabled.
                Assert.Equal(UnitType.MenuItem, back.UnitType);
                Assert.Equal(ProcessState.Enabled, back.State);
            }
        }
    }
}

/*
 * Pins down ServiceScope.IsMatch, which asks whether the receiver lies at or below the other scope
 * in a slash-separated path. Session and Operation scopes don't count as below the root alone. A
 * scope starting with a slash matches the end of a full path, and names starting with $ match only
 * themselves. None matches in both directions, and Plus appends one segment.
 */
namespace update.Lib.Contracts.Tests
{
    using update.Lib.Contracts.Services;
    using Xunit;

    public class ServiceScopeTests
    {
        /// <summary>
        /// Converts the string to a ServiceScope and asks whether it falls at or under the other.
        /// </summary>
        private static bool Match(string scope, string other)
        {
            return ((ServiceScope)scope).IsMatch(other);
        }

        [Fact]
        public void ScopeMatchesItselfAndTheScopesAboveIt()
        {
            Assert.True(Match("update/Session/CrmBase/Logout", "update/Session/CrmBase"));
            // A trailing slash on the other scope doesn't change the match.
            Assert.True(Match("update/Session/CrmBase", "update/Session/CrmBase/"));
            Assert.False(Match("update/Session/CrmBase", "update/Session/CrmBase/Logout"));
            // Matching goes by whole segments, so SessionX is not under Session.
            Assert.False(Match("update/SessionX", "update/Session"));
            Assert.True(ServiceScope.None.IsMatch("update/Session"));
            Assert.True(((ServiceScope)"update/Session").IsMatch(ServiceScope.None));
        }

        [Fact]
        public void SessionAndOperationScopesAreNotUnderTheRootAlone()
        {
            Assert.True(Match("update/Application/Designer", "update"));
            Assert.False(Match("update/Session/CrmBase", "update"));
            Assert.False(Match("update/Operation", "update"));
            Assert.True(Match("update/Session/CrmBase", "update/Session"));
        }

        [Fact]
        public void RelativeScopeMatchesTheEndOfAPath()
        {
            // A relative scope matches only a path that ends with all its segments, never a
            // shorter parent.
            Assert.True(Match("/Application/Designer", "update/Application/Designer"));
            Assert.False(Match("/Application/Designer", "update/Application"));
            Assert.False(Match("/Application/Designer", "update"));
            Assert.True(Match("update/Application/Designer/Session", "/Application/Designer"));
        }

        [Fact]
        public void TransientAndLocalMatchOnlyThemselves()
        {
            Assert.True(Match("$local", "$local"));
            Assert.False(Match("$local", "update"));
            Assert.False(Match("update/Session", "$transient"));
            // ExportScope.Transient converts to the same scope as the $transient literal.
            Assert.Equal((ServiceScope)"$transient", (ServiceScope)ExportScope.Transient);
        }

        [Fact]
        public void PlusAppendsOneSegment()
        {
            // Plus works with or without a leading slash: Root plus Application gives
            // update/Application.
            Assert.Equal((ServiceScope)"update/Session/CrmBase/Logout", (ServiceScope)"update/Session/CrmBase" + "/Logout");
            Assert.Equal((ServiceScope)"update/Application", ServiceScope.Root + "Application");
            Assert.True((ServiceScope.Root + "Session" + "/CrmBase").IsMatch(ServiceScope.Root + "Session"));
        }
    }
}

/*
 * Declares two build contracts, one that needs a configuration passed in and one that builds with
 * no arguments. A type can implement either or both, depending on whether its build step reads
 * configuration.
 */
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;

namespace update.Configuration.Entities {
[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Buildable", Justification = "I think 'Buildable' is ok!")]
internal interface IBuildableWithConfig {
    void Build(IConfiguration config);
}

[SuppressMessage("Microsoft.Naming", "CA1704:IdentifiersShouldBeSpelledCorrectly", MessageId = "Buildable", Justification = "I think 'Buildable' is ok!")]
internal interface IBuildable {
	void Build();
}
}

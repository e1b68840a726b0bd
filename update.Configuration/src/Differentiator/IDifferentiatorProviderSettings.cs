/*
 * Exposes a single read-only switch that says whether differentiation is turned on.
 */
namespace update.Configuration.Differentiator {
public interface IDifferentiatorProviderSettings {
	bool Enabled { get; }
}
}

using System.Linq;

using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Configuration.Extensions;
using update.Configuration.Web.Extensions;
using update.Crm.Contracts.Catalogs;
using update.Crm.Contracts.Services;
using update.Crm.Data;
using update.Lib.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Channels.Feeds
{
  /// <summary>
  /// Provides a <see cref="IChannelFeed">channel feed</see> for <see cref="Analysis">analyses</see>.
  /// </summary>
  public class AnalysisFeed : IChannelFeed
  {
    private readonly IConfigurationSession _configSession;

    private Analysis _analysis;

    /// <summary>
    /// Initializes a new instance of the <see cref="AnalysisFeed"/> class.
    /// </summary>
    /// <param name="services">The services.</param>
    /// <exception cref="System.ArgumentNullException"><paramref name="services"/> is <c>null</c>.</exception>
    public AnalysisFeed(IServiceLocator services)
    {
      if (services == null)
      {
        throw new System.ArgumentNullException("services");
      }

      _configSession = services.Get<IConfigurationSession>();
    }

    /// <summary>
    /// Feeds the specified feed parameters.
    /// </summary>
    /// <param name="writer">The writer.</param>
    public void Feed(IChannelWriter writer)
    {
      // Nothing is written when no analysis has been set or the lookup returned null.
      if (_analysis != null)
      {
        _analysis.Feed(writer);
      }
    }

    /// <summary>
    /// Sets the analysis to be used.
    /// </summary>
    /// <param name="analysisName">Name of the analysis.</param>
    /// <param name="unitLookupScope">The unit lookup scope.</param>
    /// <returns>The analysis.</returns>
    public Analysis SetAnalysis(string analysisName, UnitLookupScope unitLookupScope)
    {
      // The loaded analysis is kept for the next Feed call; a null result clears any analysis set
      // before.
      _analysis = _configSession.GetUnit<Analysis>(analysisName, unitLookupScope);

      return _analysis;
    }

    /// <summary>
    /// Sets the analysis.
    /// </summary>
    /// <param name="analysisName">Name of the analysis.</param>
    /// <remarks><see cref="UnitLookupScope.User"/> unit lookup scope is used to get the analysis.</remarks>
    public void SetAnalysis(string analysisName)
    {
      SetAnalysis(analysisName, UnitLookupScope.User);
    }

    /// <summary>
    /// Sets the analysis.
    /// </summary>
    /// <param name="services">The service locator.</param>
    /// <param name="entityId">Id of the analysis entity.</param>
    /// <param name="analysisName">Associated analysis name </param>
    /// <returns>Analysis of the specified analysis name associated with the specified entity id. If the Q5 Query Record is not the owner of the specified shared analysis the <c>null</c> value is returned.</returns>
    public Analysis SetAnalysis(IServiceLocator services, int entityId, string analysisName)
    {
      // The analysis is returned only when one of the query records shared to the current rep
      // carries this analysis name; otherwise null is returned and any earlier analysis stays set.
      if (FormatFlagWriter.ReadQ5QueryRecordsSharedToCurrentRep(services, entityId, QueryInformationType.Analyses).All(x => x.Name != analysisName))
        return null;

      IAnalysisService analysisService = _configSession.GetUnitService<IAnalysisService>();
      _analysis = analysisService.GetAnalysisDefinitionByEntityId(entityId);
      // Marks the loaded definition so the client treats it as a private analysis reached through
      // sharing.
      _analysis.IsPrivateAnalysisSharedViaQ5 = true;
      return _analysis;
    }
  }
}

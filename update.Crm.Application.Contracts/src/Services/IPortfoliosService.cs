/*
 * Contract that calculates a portfolio result from a survey and its response, and reads chart
 * data; the portfolio argument may be omitted.
 */
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Contracts.Services
{
    public interface IPortfoliosService
    {
        PortfolioCalculationResult Calculate(Survey survey, SurveyResponse surveyResponse, Portfolio portfolio = null);
        PortfolioChartInfo ReadChartInfo(Survey survey, Portfolio portfolio = null);
    }
}

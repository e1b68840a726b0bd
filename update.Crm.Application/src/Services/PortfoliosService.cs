using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Crm.Contracts.Services;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;

namespace update.Crm.Services
{
    /// <summary>
    /// The portfolio of a survey: the questions of the survey's X axis (potential) and Y axis (customer focus) give the
    /// market position; each axis is the percentage of the weighted points of the given answers of its questions to the
    /// points that the axis can reach (the response's MaxPointsX/MaxPointsY, or else the best answer of each question).
    /// With a portfolio, the position falls in one of its cells (rows and columns split by the portfolio's percentages)
    /// and the sector of that cell names the result.
    /// </summary>
    [Export(typeof(IPortfoliosService), Scope = "update/Session/CrmBase")]
    internal sealed class PortfoliosService : IPortfoliosService
    {
        public PortfolioCalculationResult Calculate(Survey survey, SurveyResponse surveyResponse, Portfolio portfolio = null)
        {
            if (survey == null)
            {
                throw new ArgumentNullException("survey");
            }
            if (surveyResponse == null)
            {
                throw new ArgumentNullException("surveyResponse");
            }

            var result = new PortfolioCalculationResult
            {
                X = Percentage(survey, surveyResponse, QuestionPortfolioAxis.AxisX, surveyResponse.MaxPointsX),
                Y = Percentage(survey, surveyResponse, QuestionPortfolioAxis.AxisY, surveyResponse.MaxPointsY)
            };

            PortfolioSector sector = portfolio == null || portfolio.Sectors == null ? null : portfolio.Sectors.FirstOrDefault(s =>
                s.Coordinates != null
                && s.Coordinates.ColumnNo == CellOf(result.X, Split(portfolio.PercentageColumns, portfolio.NumberOfColumns))
                && s.Coordinates.RowNo == CellOf(result.Y, Split(portfolio.PercentageRows, portfolio.NumberOfRows)));
            result.Text = sector != null
                ? sector.Name
                : string.Format(CultureInfo.InvariantCulture, "{0}: {1:0.##} %, {2}: {3:0.##} %",
                    survey.DescriptionPotential, result.X, survey.DescriptionCustomerFocus, result.Y);
            return result;
        }

        public PortfolioChartInfo ReadChartInfo(Survey survey, Portfolio portfolio = null)
        {
            if (survey == null)
            {
                throw new ArgumentNullException("survey");
            }

            var info = new PortfolioChartInfo
            {
                LabelXAxis = survey.DescriptionPotential,
                LabelYAxis = survey.DescriptionCustomerFocus,
                PercentagesRows = new double[0],
                PercentagesColumns = new double[0],
                Sectors = new PortfolioSectorResult[0]
            };
            if (portfolio == null)
            {
                return info;
            }

            info.PercentagesRows = Split(portfolio.PercentageRows, portfolio.NumberOfRows);
            info.PercentagesColumns = Split(portfolio.PercentageColumns, portfolio.NumberOfColumns);
            info.Sectors = (portfolio.Sectors ?? new PortfolioSector[0])
                .GroupBy(s => s.Name)
                .Select(g => new PortfolioSectorResult
                {
                    Name = g.Key,
                    Color = g.First().Color.ToString(CultureInfo.InvariantCulture),
                    Result = g.First().Result,
                    Classification = g.First().Classification,
                    Cells = g.Select(s => s.Coordinates).Where(c => c != null).ToArray()
                })
                .ToArray();
            return info;
        }

        private static double Percentage(Survey survey, SurveyResponse response, QuestionPortfolioAxis axis, double maxPoints)
        {
            List<SurveyQuestion> questions = (survey.Questions ?? new List<SurveyQuestion>())
                .Where(q => q.PortfolioAxis == axis && q.Answers != null && q.Answers.Count > 0)
                .ToList();
            IList<SurveyResponseAnswer> given = response.Answers ?? new List<SurveyResponseAnswer>();

            double points = questions.Sum(q => q.Weight * q.Answers
                .Where(a => given.Any(g => g.QuestionId == q.Id && g.AnswerId == a.Id))
                .Sum(a => a.Points));
            if (maxPoints <= 0)
            {
                maxPoints = questions.Sum(q => q.Weight * SurveysService.MaxPoints(q));
            }

            return maxPoints > 0 ? 100.0 * points / maxPoints : 0.0;
        }

        // The upper bounds (percentages) of the rows or columns, e.g. "33;66;100"; evenly split when none are given.
        private static double[] Split(string percentages, int count)
        {
            if (!string.IsNullOrEmpty(percentages))
            {
                return percentages.Split(new[] { ';', ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(p => double.Parse(p, CultureInfo.InvariantCulture))
                    .ToArray();
            }

            return Enumerable.Range(1, Math.Max(count, 0)).Select(i => 100.0 * i / count).ToArray();
        }

        private static int CellOf(double value, double[] bounds)
        {
            for (int i = 0; i < bounds.Length; i++)
            {
                if (value <= bounds[i])
                {
                    return i;
                }
            }

            return Math.Max(bounds.Length - 1, 0);
        }
    }
}

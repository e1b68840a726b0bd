/*
 * Warns with C0004 once per timeline that has at least one criterion lacking both an image name
 * and a style; null info-area or criteria lists are skipped rather than reported.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Configuration.Validation.Validators
{
    [Export(Name = "ConfigurationValidator/Timeline")]
    internal class TimelineValidator : ValidatorBase
    {
        public TimelineValidator([NotNull] ValidationContext context) : base(context)
        {
        }

        public override IEnumerable<Contracts.Validation.ValidationIssue> Validate()
        {
            return Context.CreateDao<TimelineDao>().Find(Context).SelectMany(ValidateEntity);
        }

        /// <summary>
        /// Yields at most one issue per timeline, however many criteria are empty.
        /// </summary>
        private static IEnumerable<Contracts.Validation.ValidationIssue> ValidateEntity(Timeline entity)
        {
            if (HasEmptyCriteria(entity))
            {
                yield return ValidationIssues.Warning("C0004", entity);
            }
        }

        /// <summary>
        /// Returns on the first criterion whose ImageName and Style are both null or empty; a
        /// criterion with either one set, e.g. only a Style, passes.
        /// </summary>
        private static bool HasEmptyCriteria(Timeline entity)
        {
            if (entity.InfoAreas == null)
            {
                return false;
            }

            foreach (var area in entity.InfoAreas)
            {
                if (area.Criteria != null)
                {
                    foreach (var criteria in area.Criteria)
                    {
                        if (string.IsNullOrEmpty(criteria.ImageName) &&
                            string.IsNullOrEmpty(criteria.Style))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
    }
}

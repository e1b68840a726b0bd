/*
 * Reports error C0005 for every stored image whose file name has an extension other than .png,
 * compared case-insensitively; names without a dot, and null or empty names, produce no issue.
 */
using System.Collections.Generic;
using System.Linq;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;

namespace update.Configuration.Validation.Validators
{
    [Export(Name = "ConfigurationValidator/Images")]
    internal sealed class ImagesValidator : ValidatorBase
    {
        public ImagesValidator(ValidationContext context)
            : base(context)
        {
        }

        public override IEnumerable<Contracts.Validation.ValidationIssue> Validate()
        {
            return Context.CreateDao<ImageDao>().Find(Context).SelectMany(ValidateEntity);
        }

        private static IEnumerable<Contracts.Validation.ValidationIssue> ValidateEntity(Image entity)
        {
            var extension = GetExtension(entity.FileName);
            if (extension != null && string.Compare(extension, ".png", System.StringComparison.OrdinalIgnoreCase) != 0)
            {
                yield return ValidationIssues.Error("C0005", entity);
            }
        }

        /// <summary>
        /// Returns the text from the last dot on, e.g. .PNG for logo.PNG, which is accepted, and
        /// .png for a.tar.png; README gives null.
        /// </summary>
        private static string GetExtension(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return null;
            }

            var index = fileName.LastIndexOf('.');
            if (index >= 0)
            {
                return fileName.Substring(index);
            }

            return null;
        }
    }
}

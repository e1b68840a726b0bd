/*
 * Checks field-control configuration entries and reports issues for attributes whose stored values
 * look like legacy hooks, selectors, options, item attributes, image templates or widget
 * definitions. Validate loads the controls, keeps those whose field group resolves by name and
 * table, and lazily runs ValidateEntity on each. ValidateEntity skips attributes whose field is
 * not on the control and dispatches by attribute id to one check per kind. Every check builds its
 * issue through ToIssue, which looks up the field group and, through a per-table cache, the field.
 * GetField uses the field DAO that Validate creates, so Validate must run before any issue is
 * built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Validation;
using update.Configuration.Dao;
using update.Configuration.Entities;
using update.Lib.Contracts;
using static update.Lib.Csv;
using update.Lib.Extensions;
using update.Lib.Web.Json;
using Field = update.Configuration.Entities.Field;
using FieldAttribute = update.Configuration.Entities.FieldAttribute;
using FieldControl = update.Configuration.Entities.FieldControl;

namespace update.Configuration.Validation.Validators
{
    [Export(Name = "ConfigurationValidator/FieldControls")]
    internal sealed class FieldControlValidator : ValidatorBase
    {
        public FieldControlValidator(ValidationContext context)
            : base(context)
        {
        }

        public override IEnumerable<Contracts.Validation.ValidationIssue> Validate()
        {
            var fieldControlDao = Context.CreateDao<FieldControlDao>();
            var fieldGroupDao = Context.CreateDao<FieldGroupDao>();
            // Stored in a field rather than a local because GetField reads it later, through
            // ToIssue, while the caller enumerates the result.
            _fieldDao = Context.CreateDao<FieldDao>();

            IEnumerable<FieldControl> items = fieldControlDao.Find(Context);

            // Each distinct (name, table) pair is resolved once; a pair with no matching group
            // adds nothing, so controls of that group are dropped below.
            var relevantFieldGroups = new List<int>();
            foreach (var fieldControlName in items.Select(i => new
                {
                    i.FieldGroupName,
                    i.TableId
                }).Distinct())
            {
                var fg = fieldGroupDao.ReadByName(Context, fieldControlName.FieldGroupName, fieldControlName.TableId);
                if (fg != null)
                {
                    relevantFieldGroups.Add(fg.Id);
                }
            }

            // Controls are filtered by their own FieldGroupId against the resolved ids;
            // ValidateEntity runs only when the caller enumerates the result.
            return
                items.Where(i => relevantFieldGroups.Contains(i.FieldGroupId)).SelectMany(ValidateEntity);
        }

        /// <summary>
        /// Issue M0035 is removed by a bulk delete keyed only on the ItemAttribute attribute id,
        /// with no data taken from the issue itself; other issue ids go to the base handling.
        /// </summary>
        public override void Delete(Contracts.Validation.ValidationIssue issue)
        {
            var issueId = issue.IssueId;
            if (issueId == "M0035")
            {
                Context.CreateDao<FieldControlDao>().BulkDeleteItemAttributes(Context, FieldAttributeId.ItemAttribute);
            }
            else
            {
                base.Delete(issue);
            }
        }

        /// <summary>
        /// Yields zero or more issues per control: at most one M0029 placeholder warning, plus at
        /// most one issue per attribute from the kind-specific check.
        /// </summary>
        private IEnumerable<Contracts.Validation.ValidationIssue> ValidateEntity(FieldControl entity)
        {
            // Controls without an attribute list produce nothing.
            if (entity.FieldAttributes == null)
            {
                yield break;
            }

            // Keeps the placeholder warning to one per control even when both image templates
            // contain legacy placeholders.
            var hadImageTemplateWarning = false;
            foreach (var fieldAttribute in entity.FieldAttributes)
            {
                var attributeId = (FieldAttributeId)fieldAttribute.AttributeId;
                // Attributes pointing at a field not listed on the control are skipped entirely,
                // including the placeholder check.
                if (FieldExists(entity, fieldAttribute.TableId, fieldAttribute.FieldId, fieldAttribute.LinkId))
                {
                    if (!hadImageTemplateWarning && ContainsPlaceholders(attributeId) &&
                        fieldAttribute.AdditionalValue.ContainsLegacyPlaceholders())
                    {
                        hadImageTemplateWarning = true;
                        yield return ValidationIssues.Warning(
                            "M0029", ToIssue(entity, fieldAttribute));
                    }

                    // Attribute ids with no case below leave issue null and yield nothing.
                    Contracts.Validation.ValidationIssue issue = null;
                    switch (attributeId)
                    {
                        case FieldAttributeId.WebHooks:
                            issue = ValidateHook(entity, fieldAttribute.AdditionalValue, fieldAttribute);
                            break;
                        case FieldAttributeId.WebRenderHook:
                            issue = ValidateRenderHook(entity, fieldAttribute.AdditionalValue, fieldAttribute);
                            break;
                        case FieldAttributeId.SelectorBackAssign:
                            issue = ValidateSelector(entity, fieldAttribute.AdditionalValue, fieldAttribute);
                            break;
                        case FieldAttributeId.SelectorDelAssign:
                            issue = ValidateDeleteLink(entity, fieldAttribute.AdditionalValue, fieldAttribute);
                            break;
                        case FieldAttributeId.ControlExtendedOptions:
                            issue = ValidateExtendedOptions(entity, fieldAttribute.AdditionalValue, fieldAttribute);
                            break;
                        case FieldAttributeId.ItemAttribute:
                            issue = ValidateItemAttributes(entity, fieldAttribute.AdditionalValue, fieldAttribute);
                            break;
                        case FieldAttributeId.WidgetOptions:
                            issue = ValidateWidget(entity, fieldAttribute.AdditionalValue, fieldAttribute);
                            break;
                    }

                    if (issue != null)
                    {
                        yield return issue;
                    }
                }
            }
        }

        /// <summary>
        /// Matches on table and field id; link ids match when equal or when both are negative, so
        /// -1 and -5 count as the same link while 0 and -1 do not. A null Fields list means no
        /// field exists.
        /// </summary>
        private static bool FieldExists(FieldControl entity, int tableId, int fieldId, int linkId)
        {
            return entity.Fields != null &&
                   entity.Fields.FirstOrDefault(f => f.TableId == tableId && f.FieldId == fieldId &&
                                                     ((f.LinkId < 0 && linkId < 0) || f.LinkId == linkId)) != null;
        }

#region Hook
        /// <summary>
        /// Matches a hook whose first dot-separated segment starts with an uppercase letter, or
        /// whose last segment does, e.g. Foo.bar or a.Bar; foo.bar does not match.
        /// </summary>
        private static readonly Regex _regexLegacyHook = new Regex(@"(^[A-Z][^\.]+\.)|(\.[A-Z][^\.]+$)");

        /// <summary>
        /// Blank hooks pass; legacy code or an uppercase leading or trailing segment gives error
        /// M0030.
        /// </summary>
        private Contracts.Validation.ValidationIssue ValidateHook(FieldControl entity, string hook, FieldAttribute attribute)
        {
            if (string.IsNullOrWhiteSpace(hook))
            {
                return null;
            }

            if (hook.ContainsLegacyCode() || _regexLegacyHook.IsMatch(hook))
            {
                return ValidationIssues.Error("M0030", ToIssue(entity, attribute));
            }
            return null;
        }
#endregion

#region RenderHook
        private static readonly Regex _regexLegacyRenderHook = new Regex(@"(\boValueControlProvider\b)|(\boStyle\b)", RegexOptions.Compiled | RegexOptions.Multiline);
        /// <summary>
        /// Captures the identifier before each opening parenthesis, so "SetColor(x); foo(y)" yields
        /// SetColor and foo.
        /// </summary>
        private static readonly Regex _regexFunctionCalls = new Regex(@"(\w+)\(", RegexOptions.Compiled | RegexOptions.Multiline);

        /// <summary>
        /// Render-hook function names that are accepted; the set lookup is case sensitive.
        /// </summary>
        private static readonly ISet<string> _migratedRenderHookFunctions = new HashSet<string>
            {
                "ImageAdd", "GetValue", "ImageReplace", "SetColor", "SetBackgroundColor", "SetRowColor", "AddCSSClass"
            };

        /// <summary>
        /// Checks run in order and stop at the first hit, so the two error cases win over the later
        /// warning that shares code M0031.
        /// </summary>
        private Contracts.Validation.ValidationIssue ValidateRenderHook(FieldControl entity, string hook, FieldAttribute attribute)
        {
            if (string.IsNullOrWhiteSpace(hook))
            {
                return null;
            }

            if (hook.ContainsLegacyCode())
            {
                return ValidationIssues.Error("M0031", ToIssue(entity, attribute));
            }

            foreach (var match in _regexFunctionCalls.Matches(hook))
            {
                var function = ((Match)match).Groups[1].Value;
                // A called name outside the accepted set that ToPascalCase leaves unchanged is an
                // error; names that ToPascalCase would alter pass.
                if (!_migratedRenderHookFunctions.Contains(function) && function.ToPascalCase() == function)
                {
                    return ValidationIssues.Error("M0031", ToIssue(entity, attribute));
                }
            }

            // A whole-word oValueControlProvider or oStyle only warns.
            if (_regexLegacyRenderHook.IsMatch(hook))
            {
                return ValidationIssues.Warning("M0031", ToIssue(entity, attribute));
            }
            return null;
        }

#endregion

#region Selector
        /// <summary>
        /// With Multiline, matches a line starting with Selectors. or an uppercase letter at the
        /// start of a word that is later followed by an opening parenthesis, e.g. Selectors.x or
        /// Lookup(; lookup( does not match. Shared by the selector and delete-link checks.
        /// </summary>
        private static readonly Regex _regexLegacySelector = new Regex(@"(^Selectors\.)|(\b[A-Z][^\(]*\()", RegexOptions.Compiled | RegexOptions.Multiline);

        private Contracts.Validation.ValidationIssue ValidateSelector(FieldControl entity, string selector, FieldAttribute attribute)
        {
            if (string.IsNullOrWhiteSpace(selector))
            {
                return null;
            }

            if (_regexLegacySelector.IsMatch(selector))
            {
                return ValidationIssues.Warning("M0032", ToIssue(entity, attribute));
            }
            return null;
        }
#endregion

#region DeleteLink
        /// <summary>
        /// Same pattern as the selector check, but reported as warning M0033.
        /// </summary>
        private Contracts.Validation.ValidationIssue ValidateDeleteLink(FieldControl entity, string selector, FieldAttribute attribute)
        {
            if (string.IsNullOrWhiteSpace(selector))
            {
                return null;
            }

            if (_regexLegacySelector.IsMatch(selector))
            {
                return ValidationIssues.Warning("M0033", ToIssue(entity, attribute));
            }
            return null;
        }
#endregion

#region ExtendedOptions
        /// <summary>
        /// Keys are compared case-sensitively, hence both spellings of wildCardEnclose.
        /// </summary>
        private static readonly ISet<string> _supportedExtendedOptions = new HashSet<string>
        {
            "UseRootRecord", "wildCardEnclose", "WildCardEnclose", "showOnlyForAffiliations", "showOnlyForAssociations"
        };

        private Contracts.Validation.ValidationIssue ValidateExtendedOptions(FieldControl entity, string optionsText, FieldAttribute attribute)
        {
            if (string.IsNullOrWhiteSpace(optionsText))
            {
                return null;
            }

            // JSON options are accepted without checking their keys.
            if (JsonConvert.IsJson(optionsText))
            {
                return null;
            }
            // Plain text is split into key/value pairs; empty keys are ignored and any other key
            // outside the supported set gives warning M0034, e.g. a text with keys UseRootRecord
            // and Foo.
            if (
                !SemicolonSeparated
                    .SplitKeyValues(optionsText)
                    .All(kp => string.IsNullOrEmpty(kp.Key) || _supportedExtendedOptions.Contains(kp.Key)))
            {
                return ValidationIssues.Warning("M0034", ToIssue(entity, attribute));
            }

            return null;
        }
#endregion

#region ItemAttribute
        /// <summary>
        /// Any non-blank item attribute is reported as a deletable warning, whose removal Delete
        /// handles.
        /// </summary>
        private Contracts.Validation.ValidationIssue ValidateItemAttributes(FieldControl entity, string value, FieldAttribute attribute)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }
            return ValidationIssues.Warning("M0035", ToIssue(entity, attribute, true));
        }
#endregion

#region ImageTemplate
        /// <summary>
        /// Only the two image-template attributes are checked for legacy placeholders.
        /// </summary>
        private static bool ContainsPlaceholders(FieldAttributeId attributeId)
        {
            return attributeId == FieldAttributeId.ImageTemplateForCaption ||
                   attributeId == FieldAttributeId.ImageTemplateForContent;
        }
#endregion

#region Widget

        /// <summary>
        /// Multiline alternatives: a line starting with an opening brace directly followed by a
        /// newline, a space later followed by type: or factory: on the same line, or a line that is
        /// exactly TextField.
        /// </summary>
        private static readonly Regex _regexWidget = new Regex(
            @"(^\{\n| .*type:)|(^\{\n| .*factory:)|^TextField$",
                RegexOptions.Compiled | RegexOptions.Multiline);

        /// <summary>
        /// Only Edit and Search controls are checked; a non-blank value matching none of the
        /// alternatives gives error M0043, e.g. "Checkbox", while "TextField" passes.
        /// </summary>
        private Contracts.Validation.ValidationIssue ValidateWidget(FieldControl entity, string value, FieldAttribute attribute)
        {
            if (entity.ControlType != FieldControlType.Edit &&
                entity.ControlType != FieldControlType.Search)
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            return _regexWidget.IsMatch(value) ? null : ValidationIssues.Error("M0043", ToIssue(entity, attribute));
        }
#endregion

        /// <summary>
        /// Reads the field group by id for every issue built; a missing group gives a UnitName such
        /// as #12 for group id 12. UnitSubName is the control type, followed by (name/CrmFieldId)
        /// when the attribute's field is found, and AdditionalInfo carries the raw attribute value.
        /// </summary>
        private Contracts.Validation.ValidationIssue ToIssue(FieldControl entity, FieldAttribute attribute = null, bool canBeDeleted = false)
        {
            var issue = ValidationIssues.ToIssue(entity);
            var fieldGroup = Context.CreateDao<FieldGroupDao>().ReadById(entity.FieldGroupId);
            var field = GetField(attribute);

            issue.UnitName = fieldGroup == null ? "#" + entity.FieldGroupId : fieldGroup.Name;
            issue.UnitSubName = entity.ControlType + (field != null ? " (" + field.Name + "/" + field.CrmFieldId + ")" : string.Empty);
            issue.Deletable = canBeDeleted;
            if (attribute != null)
            {
                issue.AdditionalInfo = attribute.AdditionalValue;
            }

            return issue;
        }

        private FieldDao _fieldDao;
        /// <summary>
        /// Fields per table id, filled on first lookup and kept for the validator's lifetime.
        /// </summary>
        private readonly IDictionary<int, IList<Field>> _fields = new Dictionary<int, IList<Field>>();

        /// <summary>
        /// Returns null for a null attribute or when no field of the table has an Id equal to the
        /// attribute's FieldId.
        /// </summary>
        private Field GetField(FieldAttribute attribute)
        {
            if (attribute == null)
            {
                return null;
            }
            var tableId = attribute.TableId;
            IList<Field> fields;
            if (!_fields.TryGetValue(tableId, out fields))
            {
                // Depends on _fieldDao, which Validate assigns.
                fields = _fieldDao.FindByTableId(tableId, VerticalId);
                _fields.Add(tableId, fields);
            }
            return fields.FirstOrDefault(f => f.Id == attribute.FieldId);
        }
    }
}

/*
 * Produces mobile header models, quick actions and action items from configuration header units,
 * menu items, buttons and header info areas. Most creators take either a name or the configuration
 * unit itself, and annotations mark which ones may return null.
 */
using System;
using System.Collections.Generic;
using update.Configuration.Contracts;
using update.Lib.Contracts.Annotations;
using update.Mobile.Models;
using Header = update.Mobile.Models.Header;

namespace update.Mobile.Services
{
    /// <summary>
    /// Creates model headers and quick actions.
    /// </summary>
    public interface IHeaderService
    {
        /// <summary>
        /// Both overloads require a non-null placeholder value provider; one handles a QuickActions
        /// model, the other a plain list of action items.
        /// </summary>
        QuickActions EvaluateItemsAndReplacePlaceholders(
            QuickActions quickActions, [NotNull] IPlaceholderValueProvider valueProvider);

        IList<ActionItem> EvaluateItemsAndReplacePlaceholders(
            IList<ActionItem> items, [NotNull] IPlaceholderValueProvider valueProvider);

        [CanBeNull]
        Header CreateHeader(string headerName);

        /// <summary>
        /// Takes several header names and, unlike CreateHeader, is annotated never to return null.
        /// </summary>
        [NotNull]
        Header CreateHeaderOrEmpty(params string[] headerNames);

        /// <summary>
        /// Returns the configuration Header; a bare Header in this file means the mobile model,
        /// through the alias.
        /// </summary>
        [CanBeNull]
        update.Configuration.Contracts.Header GetHeaderUnit(params string[] headerNames);

        [CanBeNull]
        Header CreateHeader(update.Configuration.Contracts.Header headerUnit);

        [NotNull]
        Header CreateEmptyHeader();

        [CanBeNull]
        Header CreateTabHeader(string menuName);

        [CanBeNull]
        Header CreateTabHeader(MenuItem menuUnit);

        [CanBeNull]
        QuickActions CreateQuickActions(string headerName);

        [CanBeNull]
        QuickActions CreateQuickActions(string headerName, string style);

        [CanBeNull]
        ActionItem CreateItem(HeaderInfoArea infoArea);

        [CanBeNull]
        string GetFilterFriendlyName(HeaderInfoArea infoArea);

        [CanBeNull]
        ActionItem CreateItemFromButton(string name);

        /// <summary>
        /// Gets alternate item if exists.
        /// </summary>
        /// <param name="item">Original item.</param>
        /// <returns>Alternate action which has a condition attribute or null if it stays for original action.</returns>
        [CanBeNull]
        ActionItem GetAlternateItem(ActionItem item);

        /// <summary>
        /// Fully qualified so it is not ambiguous with System.Action, which the System import
        /// brings in.
        /// </summary>
        IEnumerable<update.Configuration.Contracts.Action> GetRelatedActions(update.Configuration.Contracts.Header headerUnit);
    }
}

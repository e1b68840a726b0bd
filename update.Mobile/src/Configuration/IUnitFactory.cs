using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using update.Configuration.Contracts;
using update.Lib.Contracts.Annotations;

namespace update.Mobile.Configuration
{
    /// <summary>
    /// Loads configuration units by name; every getter may return null, so callers must check the
    /// result.
    /// </summary>
    public interface IUnitFactory
    {
        /// <summary>
        /// Returns null when no field control of this name and type exists; the same name can hold
        /// one control per type.
        /// </summary>
        [CanBeNull]
        FieldControl GetFieldControl(string name, FieldControlType type);

        /// <summary>
        /// Returns null when no quick search unit of this name exists.
        /// </summary>
        [CanBeNull]
        QuickSearch GetQuickSearch(string name);

        /// <summary>
        /// Gets a <see cref="MenuItem"/> unit by it's name.
        /// </summary>
        /// <param name="name">A name of the requested menu unit.</param>
        /// <returns>An instance of <see cref="MenuItem"/> unit or null if a unit with the
        /// specified name doesn't exists.</returns>
        [CanBeNull]
        MenuItem GetMenuItem(string name);

        /// <summary>
        /// Gets a <see cref="Button"/> unit by it's name.
        /// </summary>
        /// <param name="name">A name of the requested button unit.</param>
        /// <returns>An instance of <see cref="Button"/> unit or null if a unit with the
        /// specified name doesn't exists.</returns>
        [CanBeNull]
        Button GetButton(string name);

        /// <summary>
        /// Gets a <see cref="Header"/> unit by it's name.
        /// </summary>
        /// <param name="name">A name of the requested header unit.</param>
        /// <returns>An instance of <see cref="Header"/> unit or null if a unit with the
        /// specified name doesn't exists.</returns>
        [CanBeNull]
        Header GetHeader(string name);

        /// <summary>
        /// Returns null when no search and list unit of this name exists.
        /// </summary>
        [CanBeNull]
        SearchAndList GetSearchAndList(string name);

        /// <summary>
        /// Gets the <see cref="Expand"/> unit by it's name.
        /// </summary>
        /// <param name="name">A name of the requested expand unit.</param>
        /// <returns>An instance of <see cref="Expand"/> unit or null if a unit with the
        /// specified name doesn't exists.</returns>
        [CanBeNull]
        Expand GetExpand(string name);

        /// <summary>
        /// Gets the <see cref="Expand"/> unit by it's name.
        /// </summary>
        /// <param name="unit">A unit with a name for which an expand is needed.</param>
        /// <returns>An instance of <see cref="Expand"/> unit or null if a unit with the
        /// specified name doesn't exists.</returns>
        [CanBeNull]
        Expand GetExpand(Expand unit);

        /// <summary>
        /// Gets a <see cref="QueryDefinition"/> unit by it's name.
        /// </summary>
        /// <param name="name">A name of the requested filter unit.</param>
        /// <returns>An instance of <see cref="QueryDefinition"/> unit or null if a unit with the
        /// specified name doesn't exists.</returns>
        [CanBeNull]
        QueryDefinition GetFilter(string name);

        /// <summary>
        /// Gets the <see cref="TableCaption"/> unit by it's name.
        /// </summary>
        /// <param name="tableCaption">A table caption unit with a name for which an expand is needed.</param>
        /// <returns>An instance of <see cref="TableCaption"/> unit or null if a table caption unit cannot be loaded.</returns>
        [CanBeNull]
        TableCaption GetTableCaption(TableCaption tableCaption);

        /// <summary>
        /// Gets all configured languages settings.
        /// </summary>
        /// <returns>All configured languages settings.</returns>
        [CanBeNull]
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate")]
        IEnumerable<LanguageSetting> GetLanguageSettings();

        /// <summary>
        /// Gets an image by it's name.
        /// </summary>
        /// <param name="name">A name of the requested image unit.</param>
        /// <returns>An instance of <see cref="Image"/> unit or null if a unit with the
        /// specified name doesn't exists.</returns>
        [CanBeNull]
        Image GetImage(string name);
    }
}

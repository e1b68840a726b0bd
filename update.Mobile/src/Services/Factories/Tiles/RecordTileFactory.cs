/*
 * Builds a clickable scalar tile for one record named by the action's "uid" argument, with the
 * record's table-caption text as its value and the caption's additional texts as its footer.
 * RecordTileOptions gathers the action arguments; the private CreateTile resolves the caption,
 * picks an image from three sources in order, takes its style from the record's expand
 * configuration, and links the tile to the record's details view. A missing or invalid uid yields
 * a null tile.
 */
namespace update.Mobile.Services.Factories.Tiles
{
    using System.Collections.Generic;
    using update.Configuration.Contracts;
    using update.Configuration.Extensions;
    using update.Crm.Contracts;
    using update.Crm.Contracts.Data;
    using update.Crm.Contracts.Services;
    using update.Crm.Extensions;
    using update.Lib.Contracts;
    using update.Lib.Contracts.Services;
    using update.Lib.Extensions;
    using update.Mobile.Configuration;
    using update.Mobile.Extensions;
    using update.Mobile.Lib;
    using update.Mobile.Models;
    using update.Mobile.Models.Expand;
    using update.Mobile.Models.Tiles;
    
    [Export(Name = "Mobile/TileFactory/Record", Scope = "update/Application")]
    public class RecordTileFactory : ITileFactory
    {
        /// <summary>
        /// Reads the uid, tableCaption and imageMapFilter action arguments, plus the descriptor's
        /// image, once at construction; all setters are private.
        /// </summary>
        private class RecordTileOptions
        {
            public RecordTileOptions(TileDescriptor descriptor)
            {
                var action = descriptor.Action;
                // A missing uid argument defaults to RecordUid.Invalid, and CreateTile then
                // returns null.
                Uid = action.Arguments.GetValueOrDefault("uid", RecordUid.Invalid);
                TableCaption = action.Arguments.GetValueOrDefault<string>("tableCaption", null);
                ImageMapFilter = action.Arguments.GetValueOrDefault<string>("imageMapFilter", null);
                Image = descriptor.Image;
            }

            public RecordUid Uid { get; private set; }

            public string TableCaption { get; private set; }

            public string ImageMapFilter { get; private set; }

            public Image Image { get; private set; }
        }

        public ITile CreateTile(IServiceLocator services, TileDescriptor tileDescriptor)
        {
            var options = new RecordTileOptions(tileDescriptor);
            return CreateTile(services, options);
        }

        private static ITile CreateTile(IServiceLocator services, RecordTileOptions options)
        {
            // A null tile is tolerated by TilesService, whose size and style helpers return early
            // on null.
            if (!options.Uid.IsValid)
            {
                return null;
            }

            // The builder receives the tableCaption argument followed by the record's info area id
            // as its caption names.
            ITableCaptionBuilder tableCaptionBuilder = services.Get<ITableCaptionService>().CreateBuilder(new[] { options.TableCaption, options.Uid.InfoAreaId });
            tableCaptionBuilder.CatalogValuesCache = MobileContext.Current.GetCatalogValuesCache();
            // The builder's caption is replaced by the unit factory's version of it before
            // building.
            tableCaptionBuilder.TableCaption = services.Get<IUnitFactory>().GetTableCaption(tableCaptionBuilder.TableCaption);
            // The caption is built for the single record uid, giving the tile value and footer
            // texts.
            TableCaptionResultItem tableCaptionResult = tableCaptionBuilder.Build(options.Uid);
            string title = tableCaptionResult.Text;
            IList<string> additionalTexts = tableCaptionResult.AdditionalTexts;

            // Try getting image
            Image image = null;
            // Image precedence: the image-map filter result, then the caption configuration's
            // image, then the descriptor's own image; each later source is used only while the
            // image is still null.
            if (!string.IsNullOrEmpty(options.ImageMapFilter))
            {
                image = services.Get<IImageService>().CreateImageFromFilter(options.ImageMapFilter, options.Uid);
            }

            if (image == null)
            {
                image = tableCaptionResult.TableCaptionConfig.Image;
            }

            if (image == null)
            {
                image = options.Image;
            }

            // Clicking the tile opens the "expand/details" view for this record uid.
            var expandOptions = new ExpandOptions
                                    {
                                        Uid = options.Uid
                                    };

            // Style comes from the record's expand unit and stays null when none is configured.
            update.Configuration.Contracts.Expand expand = services.Get<IExpandService>().GetExpandUnit(options.Uid);

            // A Portal web option that allows disable/enable the result of the ScalarTile
            // In case if the 'footer' text from TableCaption parameter String  is too long
            string footerOption = services.TryGet<IConfigurationSession>().Configuration.GetWebConfigValue("ShowTileFooterComplete", "false");

            // FooterSpanName is "footerfull" only for a case-insensitive "true" option; otherwise
            // it is "footer".
            var tile = new ScalarTile
                           {
                               Style = expand != null ? expand.ViewManagerObject.ToStyleOrColor() : null,
                               Value = title,
                               Footer = additionalTexts,
                               Image = image != null ? image.Filename : null,
                               Action = expandOptions.ToAction("expand/details"),
                               FooterSpanName = string.Equals("true", footerOption.ToLowerInvariant()) ? "footerfull" : "footer"
                           };

            return tile;
        }
    }
}

/*
 * Maps icon names to HTML hexadecimal character references for an icon font. GetIconOrDefault
 * resolves input in three steps. A backslash-prefixed hex code becomes a reference directly.
 * Otherwise the name is looked up, ignoring case, in a fixed table, and a table value beginning
 * with "=>" is followed once to the entry it names. NamedIcons exposes the same table for listing.
 * The table is built once by the static initializer and only read afterwards, so no state changes
 * between calls.
 */
using System;

namespace update.Web.Base.Fonts
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Text.RegularExpressions;

    /// <summary>
    /// The class is static: callers use its two public members without creating an instance, and
    /// every lookup shares the single table below.
    /// </summary>
    public static class IconFont
    {
        /// <summary>
        /// Keys compare with OrdinalIgnoreCase, so "Star", "STAR" and "star" all find the same
        /// entry. Values are the exact text written into markup, each starting with "&amp;#x"
        /// followed by hex digits. The collection initializer calls Add for each entry. A duplicate
        /// key, including one that differs only in case, therefore throws during type
        /// initialization, and the class becomes unusable on first access.
        /// </summary>
        private static readonly IDictionary<string, string> _map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "asterisk",                   @"&#x2a" },
            { "plus",                       @"&#x2b" },
            { "euro",                       @"&#x20ac" },
            { "minus",                      @"&#x2212" },
            { "cloud",                      @"&#x2601" },
            { "envelope",                   @"&#x2709" },
            { "pencil",                     @"&#x270f" },
            { "glass",                      @"&#xe001" },
            { "music",                      @"&#xe002" },
            { "search",                     @"&#xe003" },
            { "heart",                      @"&#xe005" },
            { "star",                       @"&#xe006" },
            { "star-empty",                 @"&#xe007" },
            { "user",                       @"&#xe008" },
            { "film",                       @"&#xe009" },
            { "th-large",                   @"&#xe010" },
            { "th",                         @"&#xe011" },
            { "th-list",                    @"&#xe012" },
            { "ok",                         @"&#xe013" },
            { "remove",                     @"&#xe014" },
            { "zoom-in",                    @"&#xe015" },
            { "zoom-out",                   @"&#xe016" },
            { "off",                        @"&#xe017" },
            { "signal",                     @"&#xe018" },
            { "cog",                        @"&#xe019" },
            { "trash",                      @"&#xe020" },
            { "home",                       @"&#xe021" },
            { "file",                       @"&#xe022" },
            { "time",                       @"&#xe023" },
            { "road",                       @"&#xe024" },
            { "download-alt",               @"&#xe025" },
            { "download",                   @"&#xe026" },
            { "upload",                     @"&#xe027" },
            { "inbox",                      @"&#xe028" },
            { "play-circle",                @"&#xe029" },
            { "repeat",                     @"&#xe030" },
            { "refresh",                    @"&#xe031" },
            { "list-alt",                   @"&#xe032" },
            { "flag",                       @"&#xe034" },
            { "headphones",                 @"&#xe035" },
            { "volume-off",                 @"&#xe036" },
            { "volume-down",                @"&#xe037" },
            { "volume-up",                  @"&#xe038" },
            { "qrcode",                     @"&#xe039" },
            { "barcode",                    @"&#xe040" },
            { "tag",                        @"&#xe041" },
            { "tags",                       @"&#xe042" },
            { "book",                       @"&#xe043" },
            { "print",                      @"&#xe045" },
            { "font",                       @"&#xe047" },
            { "bold",                       @"&#xe048" },
            { "italic",                     @"&#xe049" },
            { "text-height",                @"&#xe050" },
            { "text-width",                 @"&#xe051" },
            { "align-left",                 @"&#xe052" },
            { "align-center",               @"&#xe053" },
            { "align-right",                @"&#xe054" },
            { "align-justify",              @"&#xe055" },
            { "list",                       @"&#xe056" },
            { "indent-left",                @"&#xe057" },
            { "indent-right",               @"&#xe058" },
            { "facetime-video",             @"&#xe059" },
            { "picture",                    @"&#xe060" },
            { "map-marker",                 @"&#xe062" },
            { "adjust",                     @"&#xe063" },
            { "tint",                       @"&#xe064" },
            { "edit",                       @"&#xe065" },
            { "share",                      @"&#xe066" },
            { "check",                      @"&#xe067" },
            { "move",                       @"&#xe068" },
            { "step-backward",              @"&#xe069" },
            { "fast-backward",              @"&#xe070" },
            { "backward",                   @"&#xe071" },
            { "play",                       @"&#xe072" },
            { "pause",                      @"&#xe073" },
            { "stop",                       @"&#xe074" },
            { "forward",                    @"&#xe075" },
            { "fast-forward",               @"&#xe076" },
            { "step-forward",               @"&#xe077" },
            { "eject",                      @"&#xe078" },
            { "chevron-left",               @"&#xe079" },
            { "chevron-right",              @"&#xe080" },
            { "plus-sign",                  @"&#xe081" },
            { "minus-sign",                 @"&#xe082" },
            { "remove-sign",                @"&#xe083" },
            { "ok-sign",                    @"&#xe084" },
            { "question-sign",              @"&#xe085" },
            { "info-sign",                  @"&#xe086" },
            { "screenshot",                 @"&#xe087" },
            { "remove-circle",              @"&#xe088" },
            { "ok-circle",                  @"&#xe089" },
            { "ban-circle",                 @"&#xe090" },
            { "arrow-left",                 @"&#xe091" },
            { "arrow-right",                @"&#xe092" },
            { "arrow-up",                   @"&#xe093" },
            { "arrow-down",                 @"&#xe094" },
            { "share-alt",                  @"&#xe095" },
            { "resize-full",                @"&#xe096" },
            { "resize-small",               @"&#xe097" },
            { "exclamation-sign",           @"&#xe101" },
            { "gift",                       @"&#xe102" },
            { "leaf",                       @"&#xe103" },
            { "eye-open",                   @"&#xe105" },
            { "eye-close",                  @"&#xe106" },
            { "warning-sign",               @"&#xe107" },
            { "plane",                      @"&#xe108" },
            { "random",                     @"&#xe110" },
            { "comment",                    @"&#xe111" },
            { "magnet",                     @"&#xe112" },
            { "chevron-up",                 @"&#xe113" },
            { "chevron-down",               @"&#xe114" },
            { "retweet",                    @"&#xe115" },
            { "shopping-cart",              @"&#xe116" },
            { "folder-close",               @"&#xe117" },
            { "folder-open",                @"&#xe118" },
            { "resize-vertical",            @"&#xe119" },
            { "resize-horizontal",          @"&#xe120" },
            { "hdd",                        @"&#xe121" },
            { "bullhorn",                   @"&#xe122" },
            { "certificate",                @"&#xe124" },
            { "thumbs-up",                  @"&#xe125" },
            { "thumbs-down",                @"&#xe126" },
            { "hand-right",                 @"&#xe127" },
            { "hand-left",                  @"&#xe128" },
            { "hand-up",                    @"&#xe129" },
            { "hand-down",                  @"&#xe130" },
            { "circle-arrow-right",         @"&#xe131" },
            { "circle-arrow-left",          @"&#xe132" },
            { "circle-arrow-up",            @"&#xe133" },
            { "circle-arrow-down",          @"&#xe134" },
            { "globe",                      @"&#xe135" },
            { "tasks",                      @"&#xe137" },
            { "filter",                     @"&#xe138" },
            { "fullscreen",                 @"&#xe140" },
            { "dashboard",                  @"&#xe141" },
            { "heart-empty",                @"&#xe143" },
            { "link",                       @"&#xe144" },
            { "phone",                      @"&#xe145" },
            { "usd",                        @"&#xe148" },
            { "gbp",                        @"&#xe149" },
            { "sort",                       @"&#xe150" },
            { "sort-by-alphabet",           @"&#xe151" },
            { "sort-by-alphabet-alt",       @"&#xe152" },
            { "sort-by-order",              @"&#xe153" },
            { "sort-by-order-alt",          @"&#xe154" },
            { "sort-by-attributes",         @"&#xe155" },
            { "sort-by-attributes-alt",     @"&#xe156" },
            { "unchecked",                  @"&#xe157" },
            { "expand",                     @"&#xe158" },
            { "collapse-down",              @"&#xe159" },
            { "collapse-up",                @"&#xe160" },
            { "log-in",                     @"&#xe161" },
            { "flash",                      @"&#xe162" },
            { "log-out",                    @"&#xe163" },
            { "new-window",                 @"&#xe164" },
            { "record",                     @"&#xe165" },
            { "save",                       @"&#xe166" },
            { "open",                       @"&#xe167" },
            { "saved",                      @"&#xe168" },
            { "import",                     @"&#xe169" },
            { "export",                     @"&#xe170" },
            { "send",                       @"&#xe171" },
            { "floppy-disk",                @"&#xe172" },
            { "floppy-saved",               @"&#xe173" },
            { "floppy-remove",              @"&#xe174" },
            { "floppy-save",                @"&#xe175" },
            { "floppy-open",                @"&#xe176" },
            { "credit-card",                @"&#xe177" },
            { "transfer",                   @"&#xe178" },
            { "cutlery",                    @"&#xe179" },
            { "header",                     @"&#xe180" },
            { "compressed",                 @"&#xe181" },
            { "earphone",                   @"&#xe182" },
            { "phone-alt",                  @"&#xe183" },
            { "tower",                      @"&#xe184" },
            { "stats",                      @"&#xe185" },
            { "sd-video",                   @"&#xe186" },
            { "hd-video",                   @"&#xe187" },
            { "subtitles",                  @"&#xe188" },
            { "sound-stereo",               @"&#xe189" },
            { "sound-dolby",                @"&#xe190" },
            { "sound-5-1",                  @"&#xe191" },
            { "sound-6-1",                  @"&#xe192" },
            { "sound-7-1",                  @"&#xe193" },
            { "copyright-mark",             @"&#xe194" },
            { "registration-mark",          @"&#xe195" },
            { "cloud-download",             @"&#xe197" },
            { "cloud-upload",               @"&#xe198" },
            { "tree-conifer",               @"&#xe199" },
            { "tree-deciduous",             @"&#xe200" },
            { "briefcase",                  @"&#x1f4bc" },
            { "calendar",                   @"&#x1f4c5" },
            { "pushpin",                    @"&#x1f4cc" },
            { "paperclip",                  @"&#x1f4ce" },
            { "camera",                     @"&#x1f4f7" },
            { "lock",                       @"&#x1f512" },
            { "bell",                       @"&#x1f514" },
            { "bookmark",                   @"&#x1f516" },
            { "fire",                       @"&#x1f525" },
            { "wrench",                     @"&#x1f527" },
        };

        /// <summary>
        /// The pattern matches a whole input made of one backslash followed by at least one hex
        /// digit of either case, and group 1 captures the digits without the backslash. No length
        /// limit is set, so "\1" matches as well as a long run of digits. Singleline has no effect
        /// because the pattern contains no dot. Because $ also matches before a final newline,
        /// "\e006" followed by "\n" still matches and yields the same digits.
        /// </summary>
        private static readonly Regex _rexHex = new Regex(@"^\\([0-9a-fA-F]+)$", RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);

        /// <summary>
        /// This property returns the table itself, typed as a sequence of name and reference pairs,
        /// so no copy is made. Dictionary enumeration order is not defined as sorted, so callers
        /// that need a fixed order must sort the pairs themselves.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Called in assembly update.Configuration.Designer")]
        public static IEnumerable<KeyValuePair<string, string>> NamedIcons
        {
            // The getter does no work per call and cannot return null, because _map is readonly
            // and assigned once in its initializer.
            get { return _map; }
        }
        
        /// <summary>
        /// The result is a character reference string, or null when the input is null, empty or not
        /// a known name. An unknown name is not an error here.
        /// </summary>
        public static string GetIconOrDefault(string name)
        {
            // Returning early for null also keeps a null key away from the Dictionary lookup,
            // which would throw ArgumentNullException.
            if (String.IsNullOrEmpty(name))
                return null;

            // A hex escape is checked before the name lookup, so input in that form is never
            // looked up by name. For example "\e006" gives "&#xe006" even though "star" maps to
            // the same code.
            var match = _rexHex.Match(name);
            // The digits are copied exactly as typed, so "\E006" gives "&#xE006" with upper-case
            // digits. No check is made that the code appears anywhere in the table.
            if (match.Success)
                return "&#x" + match.Groups[1].Value;

            // When the name is not found, TryGetValue sets this to null, the default for string.
            string value;
            // The bool result of TryGetValue is not needed, because a miss already leaves value
            // null, which is the answer for unknown names. Case is ignored but surrounding
            // whitespace is not, so " star" is not found.
            _map.TryGetValue(name, out value);

            // A value starting with "=>" is an alias, and the rest of its text is used as a second
            // key; a value "=>star" would resolve to the entry stored under "star". Only one step
            // is taken. An alias pointing to another alias returns that second "=>" text
            // unchanged, and an alias to a missing key ends as null.
            if (value != null && value.StartsWith("=>"))
                _map.TryGetValue(value.Substring("=>".Length), out value);

            // Reaching this line means the hex form did not apply, so the result comes from the
            // table: a direct entry, the target of an alias, or null for a miss.
            return value;
        }
    }
}

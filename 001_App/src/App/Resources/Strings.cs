/*
 * Gives the rest of the program culture-aware text, two images and an icon, all read from
 * resources. Every accessor takes the same path: it turns a fixed number into a key name with
 * ResourceLookup.Get, asks the ResourceManager obtained through the private ResourceManager()
 * helper for the entry under resourceCulture, and returns the result unchanged. Text members are
 * read-only properties and Message members are parameterless methods. The Image and Icon methods
 * read through GetObject and then cast. The helper and resourceCulture are the only shared state,
 * so a culture held there applies to every member; nothing is cached and no call order is
 * required.
 */
namespace App.Resources {
    public sealed partial class Strings {

        // Strings, AppResources and Resource are pieces of one split accessor: they read the same resources as Resources.
        private static global::System.Resources.ResourceManager ResourceManager() {
            // Every accessor calls this helper on each read rather than keeping the manager in a
            // field, so the choice of manager lives in one place. Pointing this at another
            // ResourceManager redirects every Text, Message, Image and Icon member at once. The
            // helper only forwards to Resources.ResourceManager(); nothing here creates or caches
            // a manager.
            return Resources.ResourceManager();
        }

        /// <summary>
        /// Every GetString and GetObject call in this class receives this culture. None of these
        /// accessors assigns it, and while it is null ResourceManager uses the thread's
        /// CultureInfo.CurrentUICulture. For a culture such as fr-CA, the manager tries fr-CA
        /// first, then fr, then the neutral resources, and returns the first entry it finds under
        /// the key.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        /// <summary>
        /// Text members are properties that run a full resource lookup on every get. Reading
        /// Text001 twice does two lookups. If CurrentUICulture changes between the reads while
        /// resourceCulture is null, the second read can return text in the new language.
        /// </summary>
        public static string Text001 {
            get {
                // The number passed to ResourceLookup.Get is the only thing that binds this
                // property to its entry, so the resource must be stored under whatever key that
                // call yields. GetString returns null when no entry with that key exists anywhere
                // in the culture chain. It throws InvalidOperationException when the entry exists
                // but is not a string.
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766719), resourceCulture);
                // The fetched value is returned as is, with no trimming, formatting or null
                // replacement. A caller that concatenates the result or measures its length must
                // therefore allow for null.
                return k;
            }
        }

        public static string Text002 {
            get {
                // The culture argument is read from the static field at the moment of the call,
                // not captured once. If resourceCulture is assigned between two reads of Text002,
                // the second read searches the new culture's entries first.
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766604), resourceCulture);
                return k;
            }
        }

        public static string Text003 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766595), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// Message members are methods rather than properties, but the body performs the same
        /// lookup. The difference only changes how callers write the access, so converting one form
        /// into the other breaks every call site that uses the old syntax.
        /// </summary>
        public static string Message004() {
            // The stored text comes back without string.Format or any other substitution. If the
            // entry contains placeholders, the caller must fill them after this returns.
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766610), resourceCulture);
            return k;
        }

        public static string Text005 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766653), resourceCulture);
                return k;
            }
        }

        public static string Text006 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766788), resourceCulture);
                return k;
            }
        }

        public static string Text007 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766809), resourceCulture);
                return k;
            }
        }

        public static string Text008 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766824), resourceCulture);
                return k;
            }
        }

        public static string Text009 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766838), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// The argument is not derived from the member's position in the sequence. Text009 passes
        /// 1752766838, while Text010, which comes later, passes the smaller 1752766748. When adding
        /// or renumbering members, keep each argument with its own accessor. Giving a member its
        /// neighbour's number makes it silently return the neighbour's text instead of failing.
        /// </summary>
        public static string Text010 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766748), resourceCulture);
                return k;
            }
        }

        public static string Text011 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766763), resourceCulture);
                return k;
            }
        }

        public static string Text012 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766769), resourceCulture);
                return k;
            }
        }

        public static string Text013 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766918), resourceCulture);
                return k;
            }
        }

        public static string Text014 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766958), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// The class is sealed and these members are static, so no subclass can override or extend
        /// them. Changing what Message015 returns means changing its number or the stored entry,
        /// not deriving a new type.
        /// </summary>
        public static string Message015() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766971), resourceCulture);
            return k;
        }

        public static string Text016 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766859), resourceCulture);
                return k;
            }
        }

        public static string Text017 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766865), resourceCulture);
                return k;
            }
        }

        public static string Text018 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766881), resourceCulture);
                return k;
            }
        }

        public static string Message019() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766899), resourceCulture);
            return k;
        }

        /// <summary>
        /// ResourceManager matches key names case-sensitively unless IgnoreCase is set on the
        /// manager. The key that ResourceLookup.Get returns must therefore match the stored entry's
        /// casing exactly, or GetString returns null.
        /// </summary>
        public static string Message020() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767070), resourceCulture);
            return k;
        }

        public static string Message021() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767078), resourceCulture);
            return k;
        }

        public static string Text022 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752767095), resourceCulture);
                return k;
            }
        }

        public static string Message023() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766978), resourceCulture);
            return k;
        }

        public static string Message024() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767019), resourceCulture);
            return k;
        }

        public static string Message025() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767033), resourceCulture);
            return k;
        }

        public static string Message026() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767183), resourceCulture);
            return k;
        }

        public static string Text027 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752767199), resourceCulture);
                return k;
            }
        }

        public static string Text028 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752767209), resourceCulture);
                return k;
            }
        }

        public static string Text029 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752767230), resourceCulture);
                return k;
            }
        }

        public static string Message030() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767119), resourceCulture);
            return k;
        }

        /// <summary>
        /// Message030 passes 1752767119 and this property passes 1752767120, so numbers one apart
        /// belong to different members. A single-digit slip still compiles. This property would
        /// then return whatever entry, if any, the key for the wrong number names.
        /// </summary>
        public static string Text031 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752767120), resourceCulture);
                return k;
            }
        }

        public static string Message032() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767164), resourceCulture);
            return k;
        }

        public static string Message033() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767153), resourceCulture);
            return k;
        }

        public static string Message034() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767325), resourceCulture);
            return k;
        }

        public static string Message035() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767332), resourceCulture);
            return k;
        }

        public static string Message036() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767351), resourceCulture);
            return k;
        }

        public static string Message037() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767235), resourceCulture);
            return k;
        }

        public static string Message038() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767270), resourceCulture);
            return k;
        }

        public static string Message039() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767282), resourceCulture);
            return k;
        }

        public static string Message040() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767455), resourceCulture);
            return k;
        }

        public static string Message041() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767468), resourceCulture);
            return k;
        }

        public static string Message042() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767482), resourceCulture);
            return k;
        }

        public static string Text043 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752767361), resourceCulture);
                return k;
            }
        }

        public static string Text044 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752767382), resourceCulture);
                return k;
            }
        }

        public static string Message045() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752767420), resourceCulture);
            return k;
        }

        public static string Text046 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752767409), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// The arguments drop here from the 1752767xxx range used just above to 1752765507. The
        /// size of a number says nothing about where its member sits, so find the accessor for an
        /// entry by its exact number rather than by range.
        /// </summary>
        public static string Message047() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765507), resourceCulture);
            return k;
        }

        public static string Text048 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765545), resourceCulture);
                return k;
            }
        }

        public static string Text049 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765567), resourceCulture);
                return k;
            }
        }

        public static string Text050 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765555), resourceCulture);
                return k;
            }
        }

        public static string Text051 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765468), resourceCulture);
                return k;
            }
        }

        public static string Text052 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765456), resourceCulture);
                return k;
            }
        }

        public static string Text053 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765476), resourceCulture);
                return k;
            }
        }

        public static string Text054 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765641), resourceCulture);
                return k;
            }
        }

        public static string Text055 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765649), resourceCulture);
                return k;
            }
        }

        public static string Text056 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765688), resourceCulture);
                return k;
            }
        }

        public static string Text057 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765683), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// A Message method can be passed as a Func&lt;string&gt; without a lambda, which a Text
        /// property cannot. Each invocation of such a delegate performs a fresh lookup under the
        /// culture in effect at that moment.
        /// </summary>
        public static string Message058() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765573), resourceCulture);
            return k;
        }

        public static string Text059 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765594), resourceCulture);
                return k;
            }
        }

        public static string Text060 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765606), resourceCulture);
                return k;
            }
        }

        public static string Text061 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765623), resourceCulture);
                return k;
            }
        }

        public static string Text062 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765767), resourceCulture);
                return k;
            }
        }

        public static string Message063() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765786), resourceCulture);
            return k;
        }

        public static string Message064() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765795), resourceCulture);
            return k;
        }

        public static string Message065() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765711), resourceCulture);
            return k;
        }

        public static string Message066() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765740), resourceCulture);
            return k;
        }

        public static string Text067 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765746), resourceCulture);
                return k;
            }
        }

        public static string Text068 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765888), resourceCulture);
                return k;
            }
        }

        public static string Text069 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765929), resourceCulture);
                return k;
            }
        }

        public static string Message070() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765941), resourceCulture);
            return k;
        }

        public static string Text071 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765824), resourceCulture);
                return k;
            }
        }

        public static string Text072 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765869), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// Text0732 keeps its four-digit suffix as written, and callers bind to that exact name.
        /// Renaming it to match the three-digit pattern of its neighbours is a public rename that
        /// breaks every caller.
        /// </summary>
        public static string Text0732 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765887), resourceCulture);
                return k;
            }
        }

        public static string Message074() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766028), resourceCulture);
            return k;
        }

        public static string Text075 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766044), resourceCulture);
                return k;
            }
        }

        public static string Message076() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766060), resourceCulture);
            return k;
        }

        public static string Message077() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766078), resourceCulture);
            return k;
        }

        public static string Message078() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765966), resourceCulture);
            return k;
        }

        public static string Text079 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765982), resourceCulture);
                return k;
            }
        }

        public static string Text080 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765992), resourceCulture);
                return k;
            }
        }

        public static string Text081 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766005), resourceCulture);
                return k;
            }
        }

        public static string Text082 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766172), resourceCulture);
                return k;
            }
        }

        public static string Message083() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766161), resourceCulture);
            return k;
        }

        /// <summary>
        /// The result is a plain string with no markup or escape handling, so any line breaks or
        /// special characters appear exactly as stored in the entry.
        /// </summary>
        public static string Text084 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766206), resourceCulture);
                return k;
            }
        }

        public static string Text085 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766094), resourceCulture);
                return k;
            }
        }

        public static string Message086() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766107), resourceCulture);
            return k;
        }

        public static string Text087 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766117), resourceCulture);
                return k;
            }
        }

        public static string Message088() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766133), resourceCulture);
            return k;
        }

        public static string Text089 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766273), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// When the key's entry exists only in the neutral resources, every culture receives that
        /// same text. GetString falls back silently and never reports which culture supplied the
        /// result.
        /// </summary>
        public static string Message090() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766317), resourceCulture);
            return k;
        }

        public static string Text091 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766335), resourceCulture);
                return k;
            }
        }

        public static string Message092() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766220), resourceCulture);
            return k;
        }

        public static string Message093() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766224), resourceCulture);
            return k;
        }

        public static string Message094() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766240), resourceCulture);
            return k;
        }

        public static string Message095() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766258), resourceCulture);
            return k;
        }

        public static string Text096 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766429), resourceCulture);
                return k;
            }
        }

        public static string Text097 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766416), resourceCulture);
                return k;
            }
        }

        public static string Message098() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766432), resourceCulture);
            return k;
        }

        public static string Message099() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752766453), resourceCulture);
            return k;
        }

        public static string Text100 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766347), resourceCulture);
                return k;
            }
        }

        public static string Text101 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766357), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// Like Text0732, this name breaks the numbering, and no Text102 exists beside it. The
        /// number of members therefore cannot be read off the suffixes.
        /// </summary>
        public static string Text1022 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766373), resourceCulture);
                return k;
            }
        }

        public static string Text103 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752766392), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// If the ResourceManager cannot find any resource set at all, not even the neutral one,
        /// GetString throws MissingManifestResourceException instead of returning null. That
        /// exception would surface from this call and equally from every other accessor here.
        /// </summary>
        public static string Message104() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764491), resourceCulture);
            return k;
        }

        public static string Text105 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764496), resourceCulture);
                return k;
            }
        }

        public static string Text106 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764513), resourceCulture);
                return k;
            }
        }

        public static string Text107 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764534), resourceCulture);
                return k;
            }
        }

        public static string Message108() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764417), resourceCulture);
            return k;
        }

        public static string Text109 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764461), resourceCulture);
                return k;
            }
        }

        public static string Text110 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764468), resourceCulture);
                return k;
            }
        }

        public static string Message111() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764609), resourceCulture);
            return k;
        }

        public static string Message112() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764653), resourceCulture);
            return k;
        }

        public static string Message113() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764665), resourceCulture);
            return k;
        }

        public static string Text114 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764549), resourceCulture);
                return k;
            }
        }

        public static string Text115 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764562), resourceCulture);
                return k;
            }
        }

        public static string Message116() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764606), resourceCulture);
            return k;
        }

        public static string Text117 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764751), resourceCulture);
                return k;
            }
        }

        public static string Text118 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764767), resourceCulture);
                return k;
            }
        }

        public static string Text119 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764780), resourceCulture);
                return k;
            }
        }

        public static string Text120 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764768), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// A string kept from an earlier call stays in the language it was read in. A caller that
        /// shows the text and must follow a language switch has to call again after the switch.
        /// </summary>
        public static string Message121() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764784), resourceCulture);
            return k;
        }

        public static string Message122() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764676), resourceCulture);
            return k;
        }

        public static string Message123() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764688), resourceCulture);
            return k;
        }

        public static string Message124() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764732), resourceCulture);
            return k;
        }

        public static string Message125() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764872), resourceCulture);
            return k;
        }

        public static string Message126() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764884), resourceCulture);
            return k;
        }

        public static string Text127 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764896), resourceCulture);
                return k;
            }
        }

        public static string Message128() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764913), resourceCulture);
            return k;
        }

        public static string Text129 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764803), resourceCulture);
                return k;
            }
        }

        public static string Text130 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764840), resourceCulture);
                return k;
            }
        }

        public static string Text131 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764855), resourceCulture);
                return k;
            }
        }

        public static string Text132 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764999), resourceCulture);
                return k;
            }
        }

        public static string Text133 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765012), resourceCulture);
                return k;
            }
        }

        public static string Text134 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765034), resourceCulture);
                return k;
            }
        }

        public static string Text135 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765050), resourceCulture);
                return k;
            }
        }

        public static string Message136() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752764932), resourceCulture);
            return k;
        }

        public static string Text137 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764948), resourceCulture);
                return k;
            }
        }

        public static string Text138 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764966), resourceCulture);
                return k;
            }
        }

        public static string Text139 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764983), resourceCulture);
                return k;
            }
        }

        public static string Message140() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765120), resourceCulture);
            return k;
        }

        public static string Message141() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765139), resourceCulture);
            return k;
        }

        public static string Message142() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765153), resourceCulture);
            return k;
        }

        public static string Text143 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765175), resourceCulture);
                return k;
            }
        }

        public static string Text144 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765063), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// Image accessors use GetObject instead of GetString because the entry is not text. The
        /// result is typed as object and has to be cast to Bitmap before it is returned.
        /// </summary>
        public static System.Drawing.Bitmap Image145() {
            // resourceCulture applies to objects too. A culture-specific image can therefore take
            // the place of the neutral one, found through the same fallback order used for text.
            object k = ResourceManager().GetObject(ResourceLookup.Get(1752765073), resourceCulture);
            // A null from GetObject, meaning no entry under the key, passes through this cast and
            // is returned as null. An entry of another type, such as an Icon, makes the cast throw
            // InvalidCastException here rather than in the caller.
            System.Drawing.Bitmap q = ((System.Drawing.Bitmap)(k));
            return q;
        }

        public static string Text146 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765088), resourceCulture);
                return k;
            }
        }

        public static string Text147 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765108), resourceCulture);
                return k;
            }
        }

        public static string Text148 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765272), resourceCulture);
                return k;
            }
        }

        public static string Message149() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765287), resourceCulture);
            return k;
        }

        public static string Message150() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765196), resourceCulture);
            return k;
        }

        public static string Message151() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765213), resourceCulture);
            return k;
        }

        public static string Text152 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765216), resourceCulture);
                return k;
            }
        }

        public static string Message153() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765235), resourceCulture);
            return k;
        }

        public static string Text154 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765401), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// This follows the same path as the Image methods but casts to System.Drawing.Icon. A
        /// Bitmap stored under this key would not convert, because a reference cast only succeeds
        /// when the object already is an Icon or a subclass of it.
        /// </summary>
        public static System.Drawing.Icon Icon155() {
            object k = ResourceManager().GetObject(ResourceLookup.Get(1752781481), resourceCulture);
            // A missing entry yields null here as well, so code that uses the returned icon must
            // be ready for null.
            System.Drawing.Icon q = ((System.Drawing.Icon)(k));
            return q;
        }

        /// <summary>
        /// The System.Drawing types in the signatures of Image145, Icon155 and Image156 mean their
        /// callers need System.Drawing available. The string members need nothing beyond System.
        /// </summary>
        public static System.Drawing.Bitmap Image156() {
            object k = ResourceManager().GetObject(ResourceLookup.Get(1752765416), resourceCulture);
            System.Drawing.Bitmap q = ((System.Drawing.Bitmap)(k));
            return q;
        }

        public static string Message157() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765439), resourceCulture);
            return k;
        }

        public static string Text158 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752765321), resourceCulture);
                return k;
            }
        }

        public static string Message159() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765343), resourceCulture);
            return k;
        }

        public static string Message160() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765358), resourceCulture);
            return k;
        }

        public static string Message161() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752765373), resourceCulture);
            return k;
        }

        /// <summary>
        /// An entry stored as an empty string comes back empty, not null. Callers that test only
        /// for null will show nothing instead of falling back to a default.
        /// </summary>
        public static string Message162() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752763471), resourceCulture);
            return k;
        }

        public static string Message163() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752763483), resourceCulture);
            return k;
        }

        public static string Message164() {
            string k = ResourceManager().GetString(ResourceLookup.Get(1752763490), resourceCulture);
            return k;
        }

        /// <summary>
        /// Every member from here to the end of the class is a property, so each is read without
        /// parentheses and runs its lookup in the getter.
        /// </summary>
        public static string Text165 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763406), resourceCulture);
                return k;
            }
        }

        public static string Text166 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763423), resourceCulture);
                return k;
            }
        }

        public static string Text167 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763438), resourceCulture);
                return k;
            }
        }

        public static string Text168 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763447), resourceCulture);
                return k;
            }
        }

        public static string Text169 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763613), resourceCulture);
                return k;
            }
        }

        public static string Text170 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763617), resourceCulture);
                return k;
            }
        }

        public static string Text171 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763532), resourceCulture);
                return k;
            }
        }

        public static string Text172 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763548), resourceCulture);
                return k;
            }
        }

        public static string Text173 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763564), resourceCulture);
                return k;
            }
        }

        public static string Text174 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763553), resourceCulture);
                return k;
            }
        }

        public static string Text175 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763724), resourceCulture);
                return k;
            }
        }

        public static string Text176 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763743), resourceCulture);
                return k;
            }
        }

        public static string Text177 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763754), resourceCulture);
                return k;
            }
        }

        public static string Text178 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763660), resourceCulture);
                return k;
            }
        }

        public static string Text179 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763678), resourceCulture);
                return k;
            }
        }

        public static string Text180 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763685), resourceCulture);
                return k;
            }
        }

        public static string Text181 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763851), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// The suffix 1822 stands where 182 would continue the sequence, as with Text0732 and
        /// Text1022. Callers use the name exactly as written.
        /// </summary>
        public static string Text1822 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763858), resourceCulture);
                return k;
            }
        }

        public static string Text183 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763893), resourceCulture);
                return k;
            }
        }

        public static string Text184 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763803), resourceCulture);
                return k;
            }
        }

        public static string Text185 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763813), resourceCulture);
                return k;
            }
        }

        public static string Text186 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763982), resourceCulture);
                return k;
            }
        }

        public static string Text187 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752763994), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// Adding an entry means adding a member with its own number for ResourceLookup.Get and a
        /// matching entry in the resources. Without that entry, the new member returns null at run
        /// time rather than failing at build time.
        /// </summary>
        public static string Text188 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Get(1752764029), resourceCulture);
                return k;
            }
        }
    }
}

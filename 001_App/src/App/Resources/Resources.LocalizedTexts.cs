#pragma warning disable 1591

namespace App.Resources {
    public sealed partial class Resources {
        
        /// <summary>
        /// This is a read-only property with no setter or backing field, so its value is produced
        /// fresh on every get. Reading it after resourceCulture changes yields the text for the new
        /// culture.
        /// </summary>
        public static string LocalizedText001 {
            get {
                // Decode turns 1752769259 into the resource name. GetString returns null when no
                // resource carries that name, so a missing entry shows up as null rather than as
                // an exception.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752769259), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText002 {
            get {
                // If resourceCulture is null, ResourceManager uses the calling thread's current UI
                // culture. Otherwise it tries the given culture, then its parent cultures, then
                // the neutral resources.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752769271), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// Entry 003 is a method, not a property, so callers write GetLocalizedText003() and cannot
        /// bind to it as a property path.
        /// </summary>
        public static string GetLocalizedText003() {
            // Member numbers do not follow key order: 003 passes 1752769179, which is smaller than
            // the 1752769259 used by 001. A key therefore cannot be worked out from a member's
            // number.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752769179), resourceCulture);
            return k;
        }
        
        public static string LocalizedText004 {
            get {
                // GetString throws InvalidOperationException when the named resource exists but
                // holds a non-string value, so each string member assumes its entry is text.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752769192), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText005 {
            get {
                // k only carries the looked-up value to the return. No trimming, formatting or
                // null replacement happens, so an empty or null result reaches the caller as it
                // is.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752769212), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText006 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752769356), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// Each call performs the full decode-and-lookup sequence with key 1752769350. A caller
        /// that needs the string repeatedly can keep the returned value instead of calling again.
        /// </summary>
        public static string GetLocalizedText007() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752769350), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText008() {
            // If Decode returned null for 1752769360, GetString would throw ArgumentNullException,
            // because the resource manager rejects a null name.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752769360), resourceCulture);
            return k;
        }
        
        public static string LocalizedText009 {
            get {
                // LocalizedText009 and GetLocalizedText010 differ only in call syntax and key:
                // 1752769382 here, 1752769393 below.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752769382), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText010() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752769393), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText011() {
            // If no resource set can be loaded for the requested culture, its parents or the
            // neutral resources, ResourceManager throws MissingManifestResourceException instead
            // of returning null.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752769305), resourceCulture);
            return k;
        }
        
        public static string LocalizedText012 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752769327), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText013 {
            get {
                // Suppose resourceCulture is switched between two reads of this property. The
                // second read then returns the other culture's text, because nothing here
                // remembers the first answer.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752769333), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText014 {
            get {
                // Key 1752769488 jumps away from the 1752769333 used just above. Each member's key
                // is a fixed literal and is not computed from its neighbours.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752769488), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Returns the string for key 1752769505. Calling it does not change resourceCulture, so
        /// later lookups are unaffected.
        /// </summary>
        public static string GetLocalizedText015() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752769505), resourceCulture);
            return k;
        }

        public static string GetLocalizedText016() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752769421), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText017() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752769432), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText018() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752769440), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// The Get methods 015 to 019 all take no arguments, so the culture cannot be chosen per
        /// call and comes only from resourceCulture.
        /// </summary>
        public static string GetLocalizedText019() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752769459), resourceCulture);
            return k;
        }

        public static string GetLocalizedText020() {
            // Key 1752751199 belongs to a lower numeric range than the 1752769459 of 019. The
            // lookup path for this member is the same as for its neighbours.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751199), resourceCulture);
            return k;
        }
        
        public static string LocalizedText021 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751215), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText022 {
            get {
                // A screen that reads LocalizedText022 once and keeps the string will show the old
                // text after a culture change until it reads the property again.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751220), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText023 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751132), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText024() {
            // Key 1752751126 sits just below the 1752751132 of LocalizedText023 above, another
            // case where key order runs against member order.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751126), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText025() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751139), resourceCulture);
            return k;
        }

        public static string GetLocalizedText026() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751309), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText027() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751322), resourceCulture);
            return k;
        }
        
        public static string LocalizedText028 {
            get {
                // Name matching follows the manager's IgnoreCase setting. With the default
                // case-sensitive setting, the decoded name must match the resource name exactly,
                // letter case included.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751335), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText029 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751348), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText030() {
            // Method form using key 1752751238; the returned string is whatever the resources hold
            // for the resolved culture, with no fallback text supplied here.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751238), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText031() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751255), resourceCulture);
            return k;
        }

        public static string LocalizedText032 {
            get {
                // LocalizedText032 is read like any static property, for example
                // Resources.LocalizedText032, and resolves key 1752751271 on each access.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751271), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText033 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751283), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText034 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751455), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText035() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751462), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText036() {
            // Both GetLocalizedText035 and GetLocalizedText036 are plain methods; 036 decodes
            // 1752751473 and adds no formatting of its own.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751473), resourceCulture);
            return k;
        }
        
        public static string LocalizedText037 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751380), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText038 {
            get {
                // LocalizedText038 passes 1752751402. A null from GetString flows out untouched,
                // so a caller that concatenates or measures the result must allow for null.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751402), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText039 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751410), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText040() {
            // GetLocalizedText040 resolves 1752751558 in resourceCulture; with a culture whose
            // resources lack this name, the neutral value is returned through the parent fallback.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751558), resourceCulture);
            return k;
        }
        
        public static string LocalizedText041 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751572), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText042 {
            get {
                // Key 1752751609 here exceeds the 1752751572 of LocalizedText041 above, while
                // LocalizedText043 below drops to 1752751501.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751609), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText043 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751501), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText044() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751517), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText045() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751532), resourceCulture);
            return k;
        }
        
        public static string LocalizedText046 {
            get {
                // Key 1752751520 lies between the 1752751517 of GetLocalizedText044 and the
                // 1752751532 of GetLocalizedText045, so key order and member order disagree here
                // too.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751520), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText047 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751692), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText048 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751682), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText049() {
            // GetLocalizedText049 uses 1752751696, close to the 1752751682 of LocalizedText048.
            // Each of these keys is a separate literal, so editing one leaves the others
            // unchanged.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751696), resourceCulture);
            return k;
        }

        public static string GetLocalizedText050() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751737), resourceCulture);
            return k;
        }
        
        public static string LocalizedText051 {
            get {
                // After LocalizedText051 the next entry is LocalizedText054. The number in a name
                // is only a label and not an index, so callers reach entries only through the
                // names that exist.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751618), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText054 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751667), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText055 {
            get {
                // LocalizedText055 decodes 1752751808 on each get; no value is stored between
                // reads.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751808), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText056 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751853), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText057 {
            get {
                // LocalizedText057 passes 1752751866, thirteen above the 1752751853 of
                // LocalizedText056.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751866), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText058 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751749), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// This is the only non-string member. It uses GetObject, which returns the stored object
        /// for key 1752781342 without checking its type.
        /// </summary>
        public static System.Drawing.Icon GetIcon059() {
            object k = ResourceManager().GetObject(ResourceLookup.Decode(1752781342), resourceCulture);
            // The cast throws InvalidCastException if the stored object is not an Icon. A null
            // from GetObject passes through the cast and is returned as null.
            System.Drawing.Icon q = ((System.Drawing.Icon)(k));
            return q;
        }
        
        public static string GetLocalizedText061() {
            // Back to string lookups after the icon. GetLocalizedText061 resolves 1752751781
            // through GetString, so a non-string entry under this name would throw rather than be
            // cast.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751781), resourceCulture);
            return k;
        }
        
        public static string LocalizedText062 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751796), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText063 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751940), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText064 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751963), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText065 {
            get {
                // LocalizedText065 uses 1752751972, and its value follows resourceCulture at the
                // moment of the read.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751972), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText066 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751991), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText067 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751898), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText068() {
            // GetLocalizedText068 resolves 1752751913 and returns exactly the stored text or null.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751913), resourceCulture);
            return k;
        }
        
        public static string LocalizedText069 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751929), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText070 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752752070), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText071() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752752104), resourceCulture);
            return k;
        }
        
        public static string LocalizedText072 {
            get {
                // LocalizedText072 decodes 1752752119, the largest key in this group; the next
                // member, GetLocalizedText073, steps down to 1752752028.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752752119), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText073() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752752028), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText074() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752752040), resourceCulture);
            return k;
        }
        
        public static string LocalizedText075 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752752055), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText076 {
            get {
                // Key 1752750150 moves into a new range below the 1752752055 of LocalizedText075.
                // The lookup itself is identical to its neighbours.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750150), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText077() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750170), resourceCulture);
            return k;
        }
        
        public static string LocalizedText078 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750186), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText079 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750192), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText080 {
            get {
                // LocalizedText080 passes 1752750085, lower than the 1752750192 of
                // LocalizedText079 just before it.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750085), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText081 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750100), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText082 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750142), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText083() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750280), resourceCulture);
            return k;
        }
        
        public static string LocalizedText084 {
            get {
                // LocalizedText084 resolves 1752750298 at each read. Two reads made under
                // different resourceCulture values may return different strings.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750298), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText085 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750309), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText086() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750331), resourceCulture);
            return k;
        }

        public static string LocalizedText087 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750218), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText088 {
            get {
                // LocalizedText088 decodes 1752750237; an absent resource under that name gives
                // null here.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750237), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText089 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750254), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText090 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750267), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText091 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750407), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText092 {
            get {
                // LocalizedText092 uses 1752750419. Consumers displaying it must cope with null,
                // since no default string is substituted.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750419), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText093 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750460), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText094 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750344), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText095 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750360), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText096 {
            get {
                // LocalizedText096 resolves 1752750382 through the same manager and culture as
                // every other string member.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750382), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText097() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750397), resourceCulture);
            return k;
        }
        
        public static string LocalizedText098 {
            get {
                // LocalizedText098 uses 1752750387, lower than the 1752750397 of
                // GetLocalizedText097 just above it.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750387), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText099() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750552), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText100() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750575), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// The member name LocalizedText1012 is what callers must use; it reads key 1752750585 like
        /// any other property here.
        /// </summary>
        public static string LocalizedText1012 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750585), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText102 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750479), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText103() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750490), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// LocalizedText1042 decodes 1752750502 and follows the property pattern despite the longer
        /// name.
        /// </summary>
        public static string LocalizedText1042 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750502), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText105 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750669), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText106() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750672), resourceCulture);
            // GetLocalizedText106 passes 1752750672, only three above the 1752750669 of
            // LocalizedText105.
            return k;
        }
        
        public static string GetLocalizedText107() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750690), resourceCulture);
            return k;
        }
        
        public static string LocalizedText108 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750603), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText109 {
            get {
                // LocalizedText109 uses 1752750609, six above the 1752750603 of LocalizedText108.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750609), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText110 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750635), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText111 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750651), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1122 {
            get {
                // LocalizedText1122 reads key 1752750788 on every get, with culture resolution as
                // for the rest of the class.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750788), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1132 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750805), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText114() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750822), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText115() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750832), resourceCulture);
            // GetLocalizedText115 resolves 1752750832; each call repeats the decode, so a hot loop
            // pays that cost on every iteration.
            return k;
        }
        
        public static string GetLocalizedText116() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750748), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText117() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750766), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1182 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750778), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText119() {
            // GetLocalizedText119 passes 1752750923 and returns null when the resolved culture and
            // its fallbacks have no such name.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750923), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1202 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750933), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText121() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750949), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText122() {
            // GetLocalizedText122 decodes 1752750965; the Get methods from 121 to 125 all share
            // this no-argument shape.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750965), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText123() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750852), resourceCulture);
            return k;
        }

        public static string GetLocalizedText124() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750869), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText125() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750886), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1262 {
            get {
                // LocalizedText1262 uses 1752750901 and is read as a property, unlike the Get
                // methods just before it.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750901), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText127 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751051), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText128() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752751067), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1292 {
            get {
                // LocalizedText1292 resolves 1752751098, the highest key among 127 to 1322.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751098), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1302 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750986), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1312 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750993), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1322 {
            get {
                // LocalizedText1322 passes 1752751024; its result depends only on the key, the
                // manager's resources and resourceCulture.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752751024), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText133() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749151), resourceCulture);
            return k;
        }
        
        public static string LocalizedText134 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749162), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1352 {
            get {
                // LocalizedText1352 decodes 1752749183, in the lower range that begins at
                // GetLocalizedText133.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749183), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText136 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749070), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText137() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749085), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText138() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749098), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText139() {
            // GetLocalizedText139 uses 1752749116; a non-string resource under that name would
            // make GetString throw InvalidOperationException.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749116), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1402 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749255), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText141() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749265), resourceCulture);
            return k;
        }
        
        public static string LocalizedText142 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749309), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText143() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749196), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1442 {
            get {
                // LocalizedText1442 resolves 1752749215, between the keys of GetLocalizedText143
                // and GetLocalizedText145.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749215), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText145() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749225), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1462 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749232), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1472 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749377), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText148() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749395), resourceCulture);
            return k;
        }
        
        public static string LocalizedText149 {
            get {
                // LocalizedText149 passes 1752749434 and returns the stored text unchanged.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749434), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1502 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749317), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText151 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749331), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1522 {
            get {
                // LocalizedText1522 decodes 1752749371, six below the 1752749377 of
                // LocalizedText1472.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749371), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1532 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749514), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText154() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749533), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1552 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749547), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1562 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749453), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1572 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749468), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText158() {
            // GetLocalizedText158 uses 1752749457, just above the 1752749453 of LocalizedText1562
            // two entries earlier, so nearby keys do not mean nearby members.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749457), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1592 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749502), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1602 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749635), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText161() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749673), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText162() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749686), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1632 {
            get {
                // LocalizedText1632 resolves 1752749571, below the 1752749686 of
                // GetLocalizedText162 that precedes it.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749571), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText164 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749615), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText165() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749624), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText166() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749771), resourceCulture);
            return k;
        }
        
        public static string LocalizedText167 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749786), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText168() {
            // GetLocalizedText168 passes 1752749807 and, like every Get method here, takes no
            // culture argument.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749807), resourceCulture);
            return k;
        }
        
        public static string LocalizedText169 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749823), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1702 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749711), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1712 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749723), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText172() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749739), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1732 {
            get {
                // LocalizedText1732 decodes 1752749754; repeated reads repeat the lookup.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749754), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText174 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749893), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText175() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749906), resourceCulture);
            return k;
        }
        
        public static string LocalizedText176 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749921), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText177() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749832), resourceCulture);
            return k;
        }
        
        public static string GetLocalizedText178() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749840), resourceCulture);
            // GetLocalizedText178 uses 1752749840, eight above the 1752749832 of
            // GetLocalizedText177.
            return k;
        }

        public static string LocalizedText1792 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749887), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText180() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750027), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1812 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750039), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1822 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752750053), resourceCulture);
                return k;
            }
        }

        public static string GetLocalizedText183() {
            // GetLocalizedText183 resolves 1752750066; a null result is returned as is.
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752750066), resourceCulture);
            return k;
        }
        
        public static string LocalizedText184 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752749982), resourceCulture);
                return k;
            }
        }
        
        public static string GetLocalizedText185() {
            string k = ResourceManager().GetString(ResourceLookup.Decode(1752749988), resourceCulture);
            return k;
        }
        
        public static string LocalizedText1862 {
            get {
                // LocalizedText1862 passes 1752748102, the start of the lowest key range in the
                // class.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752748102), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1872 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752748140), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1882 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752748155), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText1892 {
            get {
                // LocalizedText1892 closes the class with key 1752748035. A new entry built the
                // same way reads as null unless ResourceLookup.Decode turns its key into the name
                // of an existing string resource.
                string k = ResourceManager().GetString(ResourceLookup.Decode(1752748035), resourceCulture);
                return k;
            }
        }
    }
}

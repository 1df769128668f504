/*
 * Exposes embedded images, icons and text through static accessors, each of which does one lookup
 * and returns the result. Every accessor gets a ResourceManager from Resources.ResourceManager(),
 * builds its key by passing a fixed integer to ResourceLookup.jl, and reads that key with the
 * shared resourceCulture. Image accessors then cast the returned object to Bitmap or Icon, while
 * text accessors return GetString's result directly. Nothing is cached here, so each call repeats
 * both the key computation and the lookup. Text is offered both as LoadTextNN methods and as
 * TextNN properties, which behave the same and differ only in call syntax.
 */
namespace App.Resources {
    public sealed partial class AppResources {

        /// <summary>
        /// Culture passed to every lookup in this class. When it is null, ResourceManager resolves
        /// entries against the current thread's UI culture. When it is set, every accessor here is
        /// pinned to that culture whatever the calling thread uses. The field is static, so one
        /// assignment changes the result of every later call from every thread at once, with no
        /// lock around the read.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        // Strings, AppResources and Resource are pieces of one split accessor: they read the same resources as Resources.
        private static global::System.Resources.ResourceManager ResourceManager() {
            return Resources.ResourceManager();
        }
        
        /// <summary>
        /// Returns the image stored under the key that ResourceLookup.jl produces for this
        /// accessor's integer. If no culture level holds that key, GetObject yields null and the
        /// cast lets null through, so callers must handle a null Bitmap. If the entry exists but
        /// holds another type, the cast throws InvalidCastException.
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap01() {
            // The integer argument is the only thing that tells this accessor apart from its
            // neighbours. Changing it makes the method read a different entry, or none at all, and
            // the compiler cannot catch the mistake.
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786662), resourceCulture);
            // This is an explicit reference cast rather than 'as'. A wrongly typed entry therefore
            // fails here with an exception instead of turning up later as an unexplained null.
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        /// Follows the same lookup-then-cast sequence as GetBitmap01, with its own integer passed
        /// to ResourceLookup.jl to form the key.
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap02() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786680), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap03() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786674), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap04() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786564), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap05() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786590), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap06() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786576), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap07() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786601), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        /// Each call builds its key and queries the manager afresh. A caller that draws this image
        /// repeatedly, for example on every paint, does that work each time unless it keeps the
        /// returned reference.
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap08() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786594), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap09() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786619), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap10() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786764), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap11() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786757), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        /// Culture matters for images too: a culture-specific resource set can supply a different
        /// image under the same key. If only the neutral resources hold the key, that version is
        /// returned for every culture.
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap12() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786782), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap13() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786775), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        /// First accessor that casts to Icon instead of Bitmap. Icon does not derive from Image, so
        /// Icon and Bitmap are unrelated types. An entry stored as one cannot be read through an
        /// accessor of the other: the cast throws InvalidCastException rather than converting.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon14() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780067), resourceCulture);
            // A missing entry still comes back as null here; only an entry that is present but of
            // another type throws.
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon15() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780232), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon16() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786792), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        /// Bitmap and Icon accessors are interleaved in this class. The return type and cast inside
        /// each method decide what it expects, not its position, so reordering the methods changes
        /// nothing they read.
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap17() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786815), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap18() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786802), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        /// Looks up the key produced from this accessor's integer and casts the result to Icon. It
        /// passes the same resourceCulture as the image accessors, so icons and images are resolved
        /// against the same culture in any one call sequence.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon19() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786689), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon20() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786704), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon21() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786722), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        /// Same pattern as the Icon accessors around it. If the stored icon is replaced with an
        /// image file, both the return type and the cast must change together, or the first call
        /// throws.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon22() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786892), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon23() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786910), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon24() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786921), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon25() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786932), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        /// Follows the Icon lookup pattern with its own integer key. Callers passing the result to
        /// a window or notification area must still handle null for a key that is missing in every
        /// culture.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon26() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786816), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon27() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786860), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon28() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786878), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        /// Each call re-evaluates ResourceLookup.jl before querying the manager. A caller that
        /// needs this icon in a loop pays that cost on every iteration unless it holds on to the
        /// returned reference.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon29() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752784968), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon30() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752784976), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon31() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785022), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon32() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752784901), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon33() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752784912), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon34() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752784931), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        /// Icon accessor whose integer sits apart from its neighbours' integers. The order of the
        /// integers has no meaning to this class: each is only handed to ResourceLookup.jl to form
        /// a key.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon35() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780029), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon36() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785101), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        /// A Bitmap accessor placed among Icon accessors. As everywhere in this class, the declared
        /// return type fixes the cast, so this method throws if its entry is ever stored as an
        /// icon.
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap37() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785091), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon38() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785132), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap39() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785148), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap40() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785143), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap41() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785035), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        /// Casts to Icon. The lookup and the null-on-missing behaviour match every other image
        /// accessor in this class.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon42() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781316), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap43() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785053), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon44() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785040), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon45() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781626), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon46() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781549), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon47() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781094), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon48() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781560), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        /// Standard Icon lookup. The returned object comes directly from the ResourceManager call,
        /// and this method adds no handling of its own around it.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon49() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781705), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon50() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781504), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon51() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781589), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon52() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780016), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon53() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785061), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon54() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752779804), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        /// Bitmap accessor that follows the usual sequence: build the key, call GetObject with
        /// resourceCulture, then apply an explicit cast that throws on a type mismatch.
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap55() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785075), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap56() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785245), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap57() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785256), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon58() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781385), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon59() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781406), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon60() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785268), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon61() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780139), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon62() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780037), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        /// Begins a run of Bitmap accessors. Each one reads a single entry, and they share no state
        /// beyond resourceCulture and the manager returned by Resources.ResourceManager().
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap63() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785157), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap64() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785174), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap65() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785190), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon GetIcon66() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785210), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap67() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785359), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap68() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785375), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap69() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785391), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        /// Bitmap lookup like its neighbours. With resourceCulture null and a UI culture of fr-CA,
        /// the manager checks fr-CA, then fr, then the neutral resources, and returns the first
        /// image found under the key.
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap70() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785406), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap71() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785293), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap72() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785304), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap73() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785322), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap74() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785329), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        /// <summary>
        /// Icon accessor that reads its entry under the shared resourceCulture and casts it, like
        /// every Icon accessor above.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon75() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781496), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        /// Last image accessor. The members that follow return text through GetString and need no
        /// cast.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon76() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752779793), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        /// <summary>
        /// Returns localized text for this accessor's key. GetString starts at resourceCulture, or
        /// at the current UI culture when that is null, walks up through parent cultures to the
        /// neutral resources, and returns the first match. It returns null if no level has the key,
        /// and throws InvalidOperationException if the entry found is not a string.
        /// </summary>
        public static string LoadText01() {
            // No formatting, trimming or null substitution is done here, so a missing entry
            // reaches the caller as null and must be checked before use.
            return ResourceManager().GetString(ResourceLookup.jl(1752785479), resourceCulture);
        }
        
        public static string LoadText02() {
            return ResourceManager().GetString(ResourceLookup.jl(1752785494), resourceCulture);
        }
        
        public static string LoadText03() {
            return ResourceManager().GetString(ResourceLookup.jl(1752785511), resourceCulture);
        }
        
        public static string LoadText04() {
            return ResourceManager().GetString(ResourceLookup.jl(1752785527), resourceCulture);
        }
        
        public static string LoadText05() {
            return ResourceManager().GetString(ResourceLookup.jl(1752785410), resourceCulture);
        }
        
        public static string LoadText06() {
            return ResourceManager().GetString(ResourceLookup.jl(1752785425), resourceCulture);
        }
        
        public static string LoadText07() {
            return ResourceManager().GetString(ResourceLookup.jl(1752785440), resourceCulture);
        }
        
        /// <summary>
        /// Property form of the same lookup the LoadTextNN methods perform. The getter runs the
        /// full lookup on every read, so the value follows resourceCulture and the UI culture at
        /// the moment of access rather than being fixed at first use.
        /// </summary>
        public static string Text01 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785463), resourceCulture);
            }
        }
        
        /// <summary>
        /// Despite the extra digit in its name, this getter works like the other TextNN getters.
        /// Only the integer passed to ResourceLookup.jl decides which entry it reads.
        /// </summary>
        public static string Text023 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785600), resourceCulture);
            }
        }
        
        public static string Text03 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785616), resourceCulture);
            }
        }
        
        public static string Text042 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785639), resourceCulture);
            }
        }
        
        public static string Text05 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785549), resourceCulture);
            }
        }
        
        public static string Text063 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785566), resourceCulture);
            }
        }
        
        public static string Text073 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785578), resourceCulture);
            }
        }
        
        public static string Text08 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785590), resourceCulture);
            }
        }
        
        public static string Text09 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785735), resourceCulture);
            }
        }
        
        /// <summary>
        /// Method-form accessor placed among properties. Method and property forms have the same
        /// effect, so a caller can switch between them without changing the text it receives.
        /// </summary>
        public static string LoadText08() {
            return ResourceManager().GetString(ResourceLookup.jl(1752785746), resourceCulture);
        }
        
        public static string Text10 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785762), resourceCulture);
            }
        }
        
        public static string Text112 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785779), resourceCulture);
            }
        }
        
        public static string Text12 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785692), resourceCulture);
            }
        }
        
        public static string Text136 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785706), resourceCulture);
            }
        }
        
        public static string Text14 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785717), resourceCulture);
            }
        }
        
        /// <summary>
        /// Reads its string under resourceCulture on each access. A caller that copies the value
        /// once keeps that culture's text even after the culture changes.
        /// </summary>
        public static string Text15 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785862), resourceCulture);
            }
        }
        
        public static string Text162 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785881), resourceCulture);
            }
        }
        
        public static string Text172 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785895), resourceCulture);
            }
        }
        
        public static string Text18 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785909), resourceCulture);
            }
        }
        
        public static string Text192 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785796), resourceCulture);
            }
        }
        
        /// <summary>
        /// Same GetString call as the other LoadTextNN methods. A missing key yields null rather
        /// than an exception, so callers should not assume this returns non-empty text.
        /// </summary>
        public static string LoadText09() {
            return ResourceManager().GetString(ResourceLookup.jl(1752785819), resourceCulture);
        }
        
        public static string Text20 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752785848), resourceCulture);
            }
        }
        
        public static string Text212 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767567), resourceCulture);
            }
        }
        
        public static string Text22 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767576), resourceCulture);
            }
        }
        
        public static string Text23 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767590), resourceCulture);
            }
        }
        
        public static string Text24 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767501), resourceCulture);
            }
        }
        
        public static string Text25 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767512), resourceCulture);
            }
        }
        
        public static string Text262 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767535), resourceCulture);
            }
        }
        
        /// <summary>
        /// Text accessor in method form, with its own integer key and the same culture fallback as
        /// every string lookup here.
        /// </summary>
        public static string LoadText10() {
            return ResourceManager().GetString(ResourceLookup.jl(1752767545), resourceCulture);
        }
        
        public static string Text27 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767684), resourceCulture);
            }
        }
        
        public static string LoadText11() {
            return ResourceManager().GetString(ResourceLookup.jl(1752767697), resourceCulture);
        }
        
        public static string LoadText12() {
            return ResourceManager().GetString(ResourceLookup.jl(1752767715), resourceCulture);
        }
        
        public static string LoadText13() {
            return ResourceManager().GetString(ResourceLookup.jl(1752767624), resourceCulture);
        }
        
        public static string Text28 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767639), resourceCulture);
            }
        }
        
        public static string LoadText14() {
            return ResourceManager().GetString(ResourceLookup.jl(1752767652), resourceCulture);
        }
        
        public static string LoadText15() {
            return ResourceManager().GetString(ResourceLookup.jl(1752767670), resourceCulture);
        }
        
        public static string Text29 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767812), resourceCulture);
            }
        }
        
        public static string Text30 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767835), resourceCulture);
            }
        }
        
        /// <summary>
        /// Returns GetString's result unchanged. If a culture-specific resource set exists but
        /// lacks this key, the neutral text is returned instead of null.
        /// </summary>
        public static string LoadText16() {
            return ResourceManager().GetString(ResourceLookup.jl(1752767854), resourceCulture);
        }
        
        public static string LoadText17() {
            return ResourceManager().GetString(ResourceLookup.jl(1752767871), resourceCulture);
        }
        
        public static string Text31 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767858), resourceCulture);
            }
        }
        
        public static string Text322 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767744), resourceCulture);
            }
        }
        
        public static string Text33 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767789), resourceCulture);
            }
        }
        
        public static string Text34 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767801), resourceCulture);
            }
        }
        
        public static string Text35 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767940), resourceCulture);
            }
        }
        
        public static string Text36 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767981), resourceCulture);
            }
        }
        
        public static string Text37 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767994), resourceCulture);
            }
        }
        
        public static string Text38 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767874), resourceCulture);
            }
        }
        
        public static string Text39 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767914), resourceCulture);
            }
        }
        
        public static string Text40 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752767927), resourceCulture);
            }
        }
        
        /// <summary>
        /// Method-form text lookup. Because nothing is cached, repeated calls cost one key
        /// computation and one manager lookup each.
        /// </summary>
        public static string LoadText18() {
            return ResourceManager().GetString(ResourceLookup.jl(1752768094), resourceCulture);
        }
        
        public static string Text41 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768125), resourceCulture);
            }
        }
        
        public static string Text42 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768010), resourceCulture);
            }
        }
        
        public static string Text43 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768023), resourceCulture);
            }
        }
        
        public static string Text44 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768057), resourceCulture);
            }
        }
        
        public static string Text45 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768197), resourceCulture);
            }
        }
        
        public static string Text46 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768210), resourceCulture);
            }
        }
        
        public static string LoadText19() {
            return ResourceManager().GetString(ResourceLookup.jl(1752768225), resourceCulture);
        }
        
        public static string LoadText20() {
            return ResourceManager().GetString(ResourceLookup.jl(1752768143), resourceCulture);
        }
        
        /// <summary>
        /// Property getter with the same culture fallback as the methods. For example, with
        /// resourceCulture set to de-AT, the lookup tries de-AT, then de, then the neutral
        /// resources.
        /// </summary>
        public static string Text47 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768149), resourceCulture);
            }
        }
        
        public static string Text48 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768170), resourceCulture);
            }
        }
        
        public static string Text49 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768179), resourceCulture);
            }
        }
        
        public static string Text50 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768348), resourceCulture);
            }
        }
        
        public static string Text51 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768339), resourceCulture);
            }
        }
        
        public static string Text52 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768382), resourceCulture);
            }
        }
        
        public static string Text53 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768266), resourceCulture);
            }
        }
        
        public static string Text54 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768282), resourceCulture);
            }
        }
        
        public static string Text55 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768293), resourceCulture);
            }
        }
        
        public static string Text56 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768315), resourceCulture);
            }
        }
        
        /// <summary>
        /// Starts a short run of method-form accessors. Each is independent, and none relies on
        /// another having been called first.
        /// </summary>
        public static string LoadText21() {
            return ResourceManager().GetString(ResourceLookup.jl(1752768453), resourceCulture);
        }
        
        public static string LoadText22() {
            return ResourceManager().GetString(ResourceLookup.jl(1752768467), resourceCulture);
        }
        
        public static string LoadText23() {
            return ResourceManager().GetString(ResourceLookup.jl(1752768486), resourceCulture);
        }
        
        public static string LoadText24() {
            return ResourceManager().GetString(ResourceLookup.jl(1752768496), resourceCulture);
        }
        
        public static string Text57 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768386), resourceCulture);
            }
        }
        
        public static string Text58 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768407), resourceCulture);
            }
        }
        
        public static string Text59 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768419), resourceCulture);
            }
        }
        
        public static string Text60 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752768433), resourceCulture);
            }
        }
        
        /// <summary>
        /// Re-evaluated on each read. A label filled once from this property keeps its old text
        /// after a culture change until the property is read again.
        /// </summary>
        public static string Text61 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752766529), resourceCulture);
            }
        }
        
        public static string Text62 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752766545), resourceCulture);
            }
        }
        
        public static string Text63 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752766561), resourceCulture);
            }
        }
        
        public static string Text64 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752766577), resourceCulture);
            }
        }
        
        public static string Text65 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752766495), resourceCulture);
            }
        }
        
        /// <summary>
        /// Method-form text lookup between properties. It reads through the same manager and
        /// resourceCulture as every other member of the class.
        /// </summary>
        public static string LoadText25() {
            return ResourceManager().GetString(ResourceLookup.jl(1752766511), resourceCulture);
        }
        
        /// <summary>
        /// Property getter whose integer is close to LoadText25's. Close integers do not imply
        /// related entries: each integer is only handed to ResourceLookup.jl to produce a key.
        /// </summary>
        public static string Text66 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752766513), resourceCulture);
            }
        }
        
        public static string Text67 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752766687), resourceCulture);
            }
        }
        
        /// <summary>
        /// Last accessor in the class. Like the others, it returns null for a key absent from every
        /// culture and throws InvalidOperationException if the entry found is not a string.
        /// </summary>
        public static string Text68 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752766674), resourceCulture);
            }
        }
    }
}

/*
 * Exposes static accessors that fetch localized strings, plus two icons, by numeric key. Every
 * accessor follows one path: its integer literal goes to ResourceLookup.Lookup, and the result
 * names the resource. That name and the shared resourceCulture are then passed to
 * ResourceManager().GetString, or to GetObject for the icons. Nothing is cached in this file, so
 * each read repeats the whole fetch and uses whatever culture is set at that moment. Some
 * accessors are properties and others are parameterless methods; both forms do the same work and
 * differ only in how callers invoke them.
 */
namespace App.Resources {
    
    public sealed partial class AppResources {
        
        /// <summary>
        /// Read-only property whose getter does a fresh fetch on every read instead of returning a
        /// stored value. The literal 1752771791 goes to ResourceLookup.Lookup, and the returned
        /// name becomes the first argument of GetString. resourceCulture selects the culture, so
        /// two reads separated by a culture change can give different text.
        /// </summary>
        public static string LocalizedString1752771791 {
            get {
                // The number in the property name matches this literal only by convention, because
                // the code uses the literal alone. Renaming the property keeps it on the same
                // resource. Editing the literal silently points it at another entry while every
                // caller still compiles.
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771791), resourceCulture);
                // k is returned exactly as GetString produced it; this class applies no trimming,
                // formatting or fallback text.
                return k;
            }
        }
        
        /// <summary>
        /// Method form of the same accessor pattern, so callers write LocalizedString1752771803()
        /// with parentheses. Turning a method into a property, or a property into a method, changes
        /// every call site, though the fetched resource would stay the same.
        /// </summary>
        public static string LocalizedString1752771803() {
            // Because this method is static, resourceCulture and ResourceManager() must also be
            // static members. One culture value therefore governs every accessor for all callers
            // at once.
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771803), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// Icon accessor that goes through GetObject, which yields an untyped object, and then
        /// narrows the result to System.Drawing.Icon.
        /// </summary>
        public static System.Drawing.Icon LocalizedIcon1752771838() {
            // resourceCulture is passed here as well, so icons can vary by culture in the same way
            // the strings do.
            object k = ResourceManager().GetObject(ResourceLookup.Lookup(1752771838), resourceCulture);
            // Explicit cast: a null object passes through as a null Icon. An object of any other
            // type throws InvalidCastException on this line, after the fetch itself has already
            // succeeded.
            System.Drawing.Icon q = ((System.Drawing.Icon)(k));
            return q;
        }
        
        /// <summary>
        /// Same flow as LocalizedString1752771791; only the key literal 1752771824 differs, and
        /// that literal alone decides which entry is read.
        /// </summary>
        public static string LocalizedString1752771824 {
            get {
                // The string accessors need no cast because GetString already returns string. That
                // is the only structural difference from the two icon methods.
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771824), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Second icon accessor, identical in flow to LocalizedIcon1752771838 apart from the key
        /// 1752779933. Both icon accessors are methods; there is no icon property.
        /// </summary>
        public static System.Drawing.Icon LocalizedIcon1752779933() {
            object k = ResourceManager().GetObject(ResourceLookup.Lookup(1752779933), resourceCulture);
            // The object is fetched anew on every call, so the cast below also runs every time. A
            // caller that needs the icon repeatedly can keep the returned reference instead of
            // calling again.
            System.Drawing.Icon q = ((System.Drawing.Icon)(k));
            return q;
        }
        
        /// <summary>
        /// Methods and properties are interleaved without regard to key order. Here 1752771723 is
        /// smaller than the keys just above it, and member order has no effect on which resource is
        /// read.
        /// </summary>
        public static string LocalizedString1752771723() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771723), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// Every key literal in this class is below int.MaxValue (2,147,483,647), so each one is an
        /// int literal. For example, 1752771732 fits with about 395 million to spare. A key above
        /// that limit would be typed as uint or long instead.
        /// </summary>
        public static string LocalizedString1752771732 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771732), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// The getter takes no lock and reads no field except the shared resourceCulture. Its
        /// behaviour under concurrent reads therefore rests entirely on ResourceLookup.Lookup and
        /// on the object that ResourceManager() returns.
        /// </summary>
        public static string LocalizedString1752771750 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771750), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// ResourceManager() is called as a method on every use, not read from a field here.
        /// Whatever it returns at call time is the manager this string comes from.
        /// </summary>
        public static string LocalizedString1752771763() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771763), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// A new string accessor follows this same template: a new literal key, the same Lookup and
        /// GetString call, and the shared resourceCulture. Nothing else in this file needs to be
        /// registered or updated.
        /// </summary>
        public static string LocalizedString1752771932 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771932), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Being static and public, this property is callable as
        /// AppResources.LocalizedString1752771926 without an instance. Removing or renaming it
        /// breaks every caller compiled against it.
        /// </summary>
        public static string LocalizedString1752771926 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771926), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771937() {
            // C# fixes the evaluation order: ResourceManager() runs first as the receiver, then
            // ResourceLookup.Lookup(1752771937), then resourceCulture is read, and only then does
            // GetString execute. An exception in any earlier step skips the rest.
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771937), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752771852 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771852), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// No setter is declared, so this text changes only through the resources themselves or
        /// through resourceCulture, never by assignment from calling code.
        /// </summary>
        public static string LocalizedString1752771866 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771866), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771878 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771878), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// The local k adds no behaviour, and returning the call directly would act the same.
        /// Because every accessor has this exact shape, a deviation in any one of them shows up
        /// quickly when members are compared.
        /// </summary>
        public static string LocalizedString1752771889 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771889), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Reading this property in a debugger watch window also runs the getter, so inspecting it
        /// performs a real Lookup and GetString call.
        /// </summary>
        public static string LocalizedString1752772032 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772032), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772076() {
            // No try/catch surrounds the fetch, so a failure inside Lookup or GetString reaches
            // the caller of LocalizedString1752772076() unchanged.
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772076), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// Worked trace: LocalizedString1752772085() passes 1752772085 to Lookup, gives the
        /// returned name and the current resourceCulture to GetString, and returns that string. Its
        /// key differs from the method above by 9.
        /// </summary>
        public static string LocalizedString1752772085() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772085), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// The result of Lookup is used only as the argument of GetString and is not stored, so
        /// each call resolves the key again.
        /// </summary>
        public static string LocalizedString1752771973() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771973), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752772013 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772013), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772027 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772027), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Keys here climb from 1752772162, but the next two methods use 1752772203 and then
        /// 1752772111. Declaration order and key order are independent.
        /// </summary>
        public static string LocalizedString1752772162 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772162), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772203() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772203), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752772111() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772111), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752772125 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772125), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772139 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772139), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Parameterless method, so there is no input to validate; the only inputs are the fixed
        /// key and the shared culture.
        /// </summary>
        public static string LocalizedString1752772144() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772144), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752772291() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772291), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752772332() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772332), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752772350() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772350), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752772252 {
            get {
                // 1752772252 and the key of the next property, 1752772256, differ by only 4. A
                // mistyped digit in either literal would still compile and quietly return the
                // other entry's text, so copy keys carefully.
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772252), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772256 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772256), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772273() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772273), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752772419() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772419), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// The language does not cache property reads either. Each evaluation of
        /// AppResources.LocalizedString1752772462 in calling code, even twice in one expression,
        /// repeats the full fetch.
        /// </summary>
        public static string LocalizedString1752772462 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772462), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772476 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772476), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772365() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772365), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// Key 1752772353 is declared after 1752772365 although it is smaller. Sorting the members
        /// would be harmless, but nothing in this class requires it.
        /// </summary>
        public static string LocalizedString1752772353() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772353), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752772397 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772397), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772415 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772415), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772549() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772549), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// If resourceCulture changes between two reads of this property, the second read reflects
        /// the new culture. A string handed out by the first read keeps its old text.
        /// </summary>
        public static string LocalizedString1752772565 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772565), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772577 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772577), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752772494() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772494), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752772507() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772507), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752772515() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752772515), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// From here the keys drop to 1752770635; the literal, not the position in the file, ties
        /// each accessor to its resource.
        /// </summary>
        public static string LocalizedString1752770635 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770635), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770645 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770645), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770657 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770657), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Three consecutive properties use 1752770568, 1752770584 and 1752770592. Each getter is
        /// independent, and reading one has no effect on the others.
        /// </summary>
        public static string LocalizedString1752770568 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770568), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770584 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770584), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770592 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770592), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770765 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770765), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Making this a property would mean removing the parentheses at every call of
        /// LocalizedString1752770781(); the resource fetched would stay the same.
        /// </summary>
        public static string LocalizedString1752770781() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770781), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770793() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770793), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770702() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770702), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770718 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770718), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770728 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770728), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770744 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770744), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Keys 1752770894 and 1752770883 are declared out of order; both follow the same Lookup
        /// then GetString path.
        /// </summary>
        public static string LocalizedString1752770894() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770894), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770883() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770883), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770918() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770918), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770931() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770931), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// Only the key literal distinguishes this getter. To point it at another resource, change
        /// the literal here and, by convention, the property name to match.
        /// </summary>
        public static string LocalizedString1752770847 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770847), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770860() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770860), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770876() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770876), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752771018 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771018), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771029() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771029), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752771046 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771046), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771056() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771056), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// Trace: reading LocalizedString1752770968 evaluates ResourceManager(), looks up
        /// 1752770968, reads resourceCulture, calls GetString, and returns the result unchanged as
        /// k.
        /// </summary>
        public static string LocalizedString1752770968 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770968), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770984() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770984), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752771001 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771001), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771145 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771145), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771167 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771167), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// The method form is evaluated only when called, whereas the property form runs whenever
        /// the property is read. Neither form does any work when the class is loaded.
        /// </summary>
        public static string LocalizedString1752771183() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771183), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752771192 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771192), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771077 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771077), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771091 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771091), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771105() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771105), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// Like every accessor in this class, this property holds no state of its own. Concurrent
        /// readers share only ResourceManager(), ResourceLookup and resourceCulture.
        /// </summary>
        public static string LocalizedString1752771273 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771273), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771284() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771284), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752771303() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771303), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752771213 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771213), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771228 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771228), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771247 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771247), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771252 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771252), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771416 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771416), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771433 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771433), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771449() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771449), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// Method form again: callers must include parentheses, and the result is fetched anew on
        /// each invocation.
        /// </summary>
        public static string LocalizedString1752771334() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771334), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752771372() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771372), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752771386 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771386), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771529 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771529), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771536 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771536), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771582() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771582), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752771466 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771466), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771485 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771485), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771501 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771501), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752771509 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752771509), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// The block starting at 1752769604 follows the identical template. No accessor in this
        /// class adds parameters, formatting or fallback handling around the fetched value.
        /// </summary>
        public static string LocalizedString1752769604 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769604), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769627 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769627), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769642 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769642), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769657 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769657), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769544 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769544), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769555 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769555), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769590 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769590), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769730 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769730), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769746 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769746), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769788 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769788), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769676 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769676), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Returns string because GetString is used. A resource stored as a non-string object would
        /// need a GetObject-and-cast accessor like the two icon methods.
        /// </summary>
        public static string LocalizedString1752769692() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769692), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752769708 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769708), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769720 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769720), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769866() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769866), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752769876 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769876), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769896() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769896), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752769917 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769917), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769799 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769799), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769810() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769810), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752769825() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769825), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752769844 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769844), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Worked trace: AppResources.LocalizedString1752770012 resolves 1752770012 through Lookup
        /// and returns whatever GetString yields for that name under the current resourceCulture.
        /// </summary>
        public static string LocalizedString1752770012 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770012), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770031 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770031), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770044 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770044), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769933() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769933), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752769946 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769946), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769952 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769952), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770123() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770123), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770135() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770135), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770173 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770173), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Any change to how strings are fetched, such as adding a fallback, would have to be made
        /// in every accessor, because none of them delegates to a shared helper in this file.
        /// </summary>
        public static string LocalizedString1752770056 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770056), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770070 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770070), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770089() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770089), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770106 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770106), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770249 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770249), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770271 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770271), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770283 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770283), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770298 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770298), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770186 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770186), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770202 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770202), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770212 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770212), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770224 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770224), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Properties 1752770378 and 1752770388 differ by 10 and are declared side by side. Each
        /// fetches its own entry, chosen solely by its literal.
        /// </summary>
        public static string LocalizedString1752770378 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770378), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770388 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770388), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770404() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770404), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770429() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770429), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770316() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770316), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770334 {
            get {
                // This key, 1752770334, lies between 1752770321 just below and 1752770336 after
                // that. A gap of 2 to 1752770336 makes these literals easy to confuse when
                // editing.
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770334), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770321 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770321), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770336() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770336), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770505 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770505), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770517 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770517), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770528 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770528), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770444 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770444), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Method among properties; the shape difference matters only to callers, since the Lookup
        /// and GetString calls are identical.
        /// </summary>
        public static string LocalizedString1752770461() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770461), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752770479 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770479), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752770493 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752770493), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// From 1752768585 onward the same template repeats to the end of the class. Each member is
        /// independent, so removing one affects only its own callers.
        /// </summary>
        public static string LocalizedString1752768585 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768585), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752768603 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768603), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752768619() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768619), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768624() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768624), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768541 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768541), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752768552 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768552), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752768571 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768571), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Three consecutive properties begin here with keys 1752768708, 1752768721 and 1752768743.
        /// Each reads resourceCulture at its own moment of access.
        /// </summary>
        public static string LocalizedString1752768708 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768708), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752768721 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768721), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752768743 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768743), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752768759() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768759), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768644 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768644), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752768667() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768667), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768683() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768683), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768699() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768699), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// A long run of methods starts here, and their results are not remembered between calls. A
        /// batch of calls shares one culture only if resourceCulture does not change while they
        /// run.
        /// </summary>
        public static string LocalizedString1752768843() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768843), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768849() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768849), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768895() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768895), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768769() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768769), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768815() {
            // Key 1752768815 differs by 3 from the 1752768818 of the next method. Both names
            // repeat their literal, which makes a mismatch visible when the two lines are
            // compared.
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768815), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768818() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768818), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768980() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768980), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768995() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768995), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768901() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768901), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768940() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768940), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752768948() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752768948), resourceCulture);
            return k;
        }
        
        /// <summary>
        /// LocalizedString1752769117() is a method while the next member, 1752769125, is a
        /// property. Callers must use the matching form for each.
        /// </summary>
        public static string LocalizedString1752769117() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769117), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752769125 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769125), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769033 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769033), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedString1752769055() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769055), resourceCulture);
            return k;
        }
        
        public static string LocalizedString1752769069 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769069), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// 1752769059 is declared after 1752769069 and differs from it by 10; the two properties
        /// fetch separate entries selected only by these literals.
        /// </summary>
        public static string LocalizedString1752769059 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769059), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Worked trace for the last property: 1752769229 goes through Lookup, the result names the
        /// entry, and GetString returns it for the current resourceCulture.
        /// </summary>
        public static string LocalizedString1752769229 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769229), resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Last accessor, a method. Nothing follows it, and no closing logic, registration or
        /// shared cleanup is needed after the list.
        /// </summary>
        public static string LocalizedString1752769240() {
            string k = ResourceManager().GetString(ResourceLookup.Lookup(1752769240), resourceCulture);
            return k;
        }
    }
}

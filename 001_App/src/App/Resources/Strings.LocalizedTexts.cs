/*
 * Returns localized resources through static accessors, almost all of them strings plus two icons,
 * each tied to one fixed integer constant. Every accessor follows the same path. The constant goes
 * into ResourceLookup.jl, and jl's return value becomes the resource name. That name is then
 * looked up, together with resourceCulture, on the object returned by ResourceManager(). Nothing
 * is cached and no branch is taken, so each read repeats the full lookup for whatever culture is
 * set at that moment. Some accessors are read-only properties and others are parameterless
 * methods, and that choice fixes the call syntax callers must use. No accessor writes state of its
 * own or depends on another having been called first.
 */
namespace App.Resources {
    public sealed partial class Strings {

        /// <summary>
        /// As a property it is read as Strings.LocalizedText1, without parentheses. The getter
        /// keeps no result between reads. Reading it twice with resourceCulture changed in between
        /// performs two separate lookups and can return two different strings.
        /// </summary>
        public static string LocalizedText1 {
            get {
                // The integer constant is the only thing that ties this accessor to its resource
                // entry: it is handed to jl, and the string jl returns is the name given to
                // GetString. Replacing the constant points the property at another entry without
                // any compile-time sign, since nothing here compares the computed name against a
                // known set.
                string k = ResourceManager().GetString(ResourceLookup.jl(1752763911), resourceCulture);
                // The looked-up value comes back through k untouched, with no trimming, formatting
                // or fallback text. Returning the GetString result directly would behave the same
                // way.
                return k;
            }
        }

        /// <summary>
        /// Nothing in this getter catches exceptions. Anything thrown by ResourceManager(), jl or
        /// GetString surfaces at the caller's plain property read, so even a bare expression like
        /// Strings.LocalizedText2 can throw.
        /// </summary>
        public static string LocalizedText2 {
            get {
                // C# evaluates the receiver before the arguments. ResourceManager() runs first,
                // then jl, and then resourceCulture is read. If ResourceManager() throws, jl is
                // never called for that read.
                string k = ResourceManager().GetString(ResourceLookup.jl(1752763945), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// A debugger that shows property values in a watch window or a tooltip runs this getter
        /// each time it displays LocalizedText3, and so runs the whole lookup, exactly as program
        /// code reading the property does.
        /// </summary>
        public static string LocalizedText3 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752763961), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText4 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752764106), resourceCulture);
                return k;
            }
        }
        
        public static string LocalizedText5 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752764117), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// k is a local of the getter, so overlapping reads of LocalizedText6 from different
        /// threads do not share it. The only values such reads have in common are resourceCulture
        /// and whatever ResourceManager() and jl return.
        /// </summary>
        public static string LocalizedText6 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752764130), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText7 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752764041), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// Neither this property nor any of the method-form accessors takes a parameter. The
        /// culture used therefore always comes from resourceCulture as read at the moment of the
        /// call, never from the caller.
        /// </summary>
        public static string LocalizedText8 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752764058), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText9 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752764064), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// Starts a run of accessors written as parameterless static methods rather than
        /// properties, so callers must write Strings.LocalizedText10() with parentheses. The body
        /// performs the same lookup as the properties above. Converting a member between the two
        /// forms does not change what it returns, but it breaks every caller, both at compile time
        /// and for assemblies already compiled against the old member kind.
        /// </summary>
        public static string LocalizedText10() {
            // Each call computes the name afresh and looks it up again. Calling LocalizedText10()
            // inside a loop of 1000 passes therefore makes 1000 jl calls and 1000
            // ResourceManager() calls. When the same text is needed many times under one culture,
            // hold the result in a local instead.
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764084), resourceCulture);
            return k;
        }

        public static string LocalizedText11() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764224), resourceCulture);
            return k;
        }

        public static string LocalizedText12() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764268), resourceCulture);
            return k;
        }

        public static string LocalizedText13() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764280), resourceCulture);
            return k;
        }

        public static string LocalizedText14() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764170), resourceCulture);
            return k;
        }

        public static string LocalizedText15() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764181), resourceCulture);
            return k;
        }

        /// <summary>
        /// Property form resumes after the methods LocalizedText10 through LocalizedText15. The
        /// form is chosen per member and not by position in the list, so check each declaration
        /// before writing a call to it or copying its shape.
        /// </summary>
        public static string LocalizedText16 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752764197), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// The property has only a getter, so LocalizedText17 cannot be assigned. A different
        /// returned text can only come from the resource data or from a different resourceCulture,
        /// never from code that assigns to this member.
        /// </summary>
        public static string LocalizedText17 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752764210), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText18 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752764358), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// LocalizedText19 and LocalizedText20 are methods, while LocalizedText18 before them and
        /// LocalizedText21 after them are properties. A call site that uses all four has to
        /// alternate between the two syntaxes.
        /// </summary>
        public static string LocalizedText19() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764378), resourceCulture);
            return k;
        }

        public static string LocalizedText20() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764394), resourceCulture);
            return k;
        }

        public static string LocalizedText21 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752764414), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// LocalizedText22 begins a long run of method-form accessors that continues to
        /// LocalizedText76. There is one property inside that run, so do not assume parentheses for
        /// every member in this stretch.
        /// </summary>
        public static string LocalizedText22() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764300), resourceCulture);
            return k;
        }

        public static string LocalizedText23() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764291), resourceCulture);
            return k;
        }

        public static string LocalizedText24() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764306), resourceCulture);
            return k;
        }

        public static string LocalizedText25() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764321), resourceCulture);
            return k;
        }

        public static string LocalizedText26() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752764336), resourceCulture);
            return k;
        }

        /// <summary>
        /// A string already returned by LocalizedText27() does not change when resourceCulture
        /// changes later. Text held by a caller only switches to the new culture's entry once this
        /// method is called again and its new result is used.
        /// </summary>
        public static string LocalizedText27() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762439), resourceCulture);
            return k;
        }

        public static string LocalizedText28() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762454), resourceCulture);
            return k;
        }

        public static string LocalizedText29() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762469), resourceCulture);
            return k;
        }

        /// <summary>
        /// As a method, LocalizedText30 can be passed as a method group wherever a
        /// Func&lt;string&gt; is expected, which lets a caller defer the lookup until the delegate
        /// runs. A property such as LocalizedText21 needs a lambda like () =&gt;
        /// Strings.LocalizedText21 to get the same effect.
        /// </summary>
        public static string LocalizedText30() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762484), resourceCulture);
            return k;
        }

        public static string LocalizedText31() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762379), resourceCulture);
            return k;
        }

        public static string LocalizedText32() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762394), resourceCulture);
            return k;
        }

        public static string LocalizedText33() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762408), resourceCulture);
            return k;
        }

        public static string LocalizedText34() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762431), resourceCulture);
            return k;
        }

        public static string LocalizedText35() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762574), resourceCulture);
            return k;
        }

        public static string LocalizedText36() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762589), resourceCulture);
            return k;
        }

        public static string LocalizedText37() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762604), resourceCulture);
            return k;
        }

        public static string LocalizedText38() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762595), resourceCulture);
            return k;
        }

        public static string LocalizedText39() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762610), resourceCulture);
            return k;
        }

        public static string LocalizedText40() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762497), resourceCulture);
            return k;
        }

        public static string LocalizedText41() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762512), resourceCulture);
            return k;
        }

        public static string LocalizedText42() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762535), resourceCulture);
            return k;
        }

        public static string LocalizedText43() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762550), resourceCulture);
            return k;
        }

        public static string LocalizedText44() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762692), resourceCulture);
            return k;
        }

        public static string LocalizedText45() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762715), resourceCulture);
            return k;
        }

        public static string LocalizedText46() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762730), resourceCulture);
            return k;
        }

        public static string LocalizedText47() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762745), resourceCulture);
            return k;
        }

        public static string LocalizedText48() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762632), resourceCulture);
            return k;
        }

        public static string LocalizedText49() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762655), resourceCulture);
            return k;
        }

        public static string LocalizedText50() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762670), resourceCulture);
            return k;
        }

        public static string LocalizedText51() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762685), resourceCulture);
            return k;
        }

        /// <summary>
        /// The resource name is produced at run time by jl, so no name appears in the source to
        /// search for. The constant passed here is the only static link between LocalizedText52()
        /// and its entry, and it is what to compare when matching accessors to entries.
        /// </summary>
        public static string LocalizedText52() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762828), resourceCulture);
            return k;
        }

        public static string LocalizedText53() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762819), resourceCulture);
            return k;
        }

        public static string LocalizedText54() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762834), resourceCulture);
            return k;
        }

        public static string LocalizedText55() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762848), resourceCulture);
            return k;
        }

        public static string LocalizedText56() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762871), resourceCulture);
            return k;
        }

        public static string LocalizedText57() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762758), resourceCulture);
            return k;
        }

        public static string LocalizedText58() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762773), resourceCulture);
            return k;
        }

        public static string LocalizedText59() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762788), resourceCulture);
            return k;
        }

        public static string LocalizedText60() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762811), resourceCulture);
            return k;
        }

        public static string LocalizedText61() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762953), resourceCulture);
            return k;
        }

        public static string LocalizedText62() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762975), resourceCulture);
            return k;
        }

        public static string LocalizedText63() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762989), resourceCulture);
            return k;
        }

        public static string LocalizedText64() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762979), resourceCulture);
            return k;
        }

        public static string LocalizedText65() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762894), resourceCulture);
            return k;
        }

        public static string LocalizedText66() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762907), resourceCulture);
            return k;
        }

        public static string LocalizedText67() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762913), resourceCulture);
            return k;
        }

        /// <summary>
        /// Read this one without parentheses, as Strings.LocalizedText68. LocalizedText67 before it
        /// and LocalizedText69 after it are both called as methods, and this is the single property
        /// in the run that began at LocalizedText22.
        /// </summary>
        public static string LocalizedText68 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762929), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText69() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763078), resourceCulture);
            return k;
        }

        public static string LocalizedText70() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763088), resourceCulture);
            return k;
        }

        public static string LocalizedText71() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763133), resourceCulture);
            return k;
        }

        public static string LocalizedText72() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763018), resourceCulture);
            return k;
        }

        public static string LocalizedText73() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763029), resourceCulture);
            return k;
        }

        public static string LocalizedText74() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763041), resourceCulture);
            return k;
        }

        public static string LocalizedText75() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763059), resourceCulture);
            return k;
        }

        public static string LocalizedText76() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763229), resourceCulture);
            return k;
        }

        /// <summary>
        /// LocalizedText77 is a property and LocalizedText78 right after it is a method. Writing
        /// LocalizedText77() or writing LocalizedText78 without parentheses fails to compile.
        /// </summary>
        public static string LocalizedText77 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752763247), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText78() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763260), resourceCulture);
            return k;
        }

        public static string LocalizedText79 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752763146), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText80 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752763178), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText81 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752763191), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// A test of LocalizedText82() has to set resourceCulture before calling it. The method
        /// reads that value on every call, so a value left behind by earlier code changes which
        /// entry comes back.
        /// </summary>
        public static string LocalizedText82() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763352), resourceCulture);
            return k;
        }

        public static string LocalizedText83() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763366), resourceCulture);
            return k;
        }

        public static string LocalizedText84() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763273), resourceCulture);
            return k;
        }

        public static string LocalizedText85() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763282), resourceCulture);
            return k;
        }

        public static string LocalizedText86() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752763318), resourceCulture);
            return k;
        }

        public static string LocalizedText87() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761428), resourceCulture);
            return k;
        }

        public static string LocalizedText88() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761466), resourceCulture);
            return k;
        }

        public static string LocalizedText89() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761369), resourceCulture);
            return k;
        }

        public static string LocalizedText90() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761380), resourceCulture);
            return k;
        }

        /// <summary>
        /// Reading LocalizedText91 and LocalizedText92 in one expression performs two independent
        /// lookups, each with resourceCulture as read at its own moment. If another thread changes
        /// resourceCulture between the two reads, the combined result can mix entries from two
        /// cultures.
        /// </summary>
        public static string LocalizedText91 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761402), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText92 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761544), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText93() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761566), resourceCulture);
            return k;
        }

        public static string LocalizedText94() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761582), resourceCulture);
            return k;
        }

        public static string LocalizedText95() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761599), resourceCulture);
            return k;
        }

        public static string LocalizedText96 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761485), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText97 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761500), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText98 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761514), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText99 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761529), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// LocalizedText100() and LocalizedText101() are methods. The two accessors after them,
        /// LocalizedText1022 and LocalizedText103, are properties, so the syntax changes within
        /// this short stretch.
        /// </summary>
        public static string LocalizedText100() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761678), resourceCulture);
            return k;
        }

        public static string LocalizedText101() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761694), resourceCulture);
            return k;
        }

        /// <summary>
        /// LocalizedText1022 is the identifier callers bind to, even though it does not follow the
        /// numbering of LocalizedText101 and LocalizedText103 around it. It has to stay exactly as
        /// written unless every caller changes with it.
        /// </summary>
        public static string LocalizedText1022 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761710), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText103 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761725), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText104() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761609), resourceCulture);
            return k;
        }

        /// <summary>
        /// Like LocalizedText1022, LocalizedText1052 keeps its identifier as written, while
        /// LocalizedText106 and LocalizedText107 after it use the plain numbering. Both naming
        /// patterns are part of the public surface, so search by the exact name when tracing
        /// callers.
        /// </summary>
        public static string LocalizedText1052 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761626), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText106 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761640), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText107 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761634), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1082 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761650), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1092 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761793), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1102 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761837), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1112 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761840), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// Method form returns with LocalizedText112(), after the unbroken run of properties from
        /// LocalizedText1052 through LocalizedText1112. LocalizedText113() through
        /// LocalizedText115() continue in method form.
        /// </summary>
        public static string LocalizedText112() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761748), resourceCulture);
            return k;
        }

        public static string LocalizedText113() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761770), resourceCulture);
            return k;
        }

        public static string LocalizedText114() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761785), resourceCulture);
            return k;
        }

        public static string LocalizedText115() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761934), resourceCulture);
            return k;
        }

        public static string LocalizedText116 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761945), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText117 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761966), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText118 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761955), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText119() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761968), resourceCulture);
            return k;
        }

        public static string LocalizedText120() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761863), resourceCulture);
            return k;
        }

        public static string LocalizedText121 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761879), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText122 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761899), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText123 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761911), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText124 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762074), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText125() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762088), resourceCulture);
            return k;
        }

        public static string LocalizedText126() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762104), resourceCulture);
            return k;
        }

        public static string LocalizedText127 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761990), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText128 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762003), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText129 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762047), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText130() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762183), resourceCulture);
            return k;
        }

        /// <summary>
        /// LocalizedText131 is a property placed between the methods LocalizedText130() and
        /// LocalizedText132(), the last text accessors before the two icon methods.
        /// </summary>
        public static string LocalizedText131 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762221), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText132() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762215), resourceCulture);
            return k;
        }

        /// <summary>
        /// Fetches a non-string resource with GetObject, because an icon is not a string, and hands
        /// it back typed as System.Drawing.Icon. It is called as Strings.LocalizedIcon1(). The same
        /// resourceCulture is passed as for the texts, so icon lookups follow the same culture
        /// setting.
        /// </summary>
        public static System.Drawing.Icon LocalizedIcon1() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781087), resourceCulture);
            // The explicit cast lets a null object through as a null Icon. An object of any other
            // type makes the cast throw InvalidCastException at this call, rather than producing a
            // value that fails later at the first use of the icon.
            return ((System.Drawing.Icon)(obj));
        }

        /// <summary>
        /// Same lookup and cast as LocalizedIcon1, with a different constant. These two methods are
        /// the only accessors here that return something other than string, so a change to the
        /// stored type of either entry affects only their casts.
        /// </summary>
        public static System.Drawing.Icon LocalizedIcon2() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752762228), resourceCulture);
            return ((System.Drawing.Icon)(obj));
        }

        /// <summary>
        /// Text accessors resume after the two icon methods, and from here to the end every
        /// accessor returns string again. LocalizedText133 starts a run of seven properties that
        /// lasts through LocalizedText139.
        /// </summary>
        public static string LocalizedText133 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762117), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1342 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762139), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText135 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762149), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1362 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762163), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText137 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762334), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText138 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762350), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText139 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762366), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// LocalizedText140() and LocalizedText141() are methods, then LocalizedText1422 is a
        /// property, then LocalizedText143() through LocalizedText146() are methods again.
        /// </summary>
        public static string LocalizedText140() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762251), resourceCulture);
            return k;
        }

        public static string LocalizedText141() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762267), resourceCulture);
            return k;
        }

        public static string LocalizedText1422 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752762281), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText143() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752762295), resourceCulture);
            return k;
        }

        public static string LocalizedText144() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760415), resourceCulture);
            return k;
        }

        public static string LocalizedText145() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760441), resourceCulture);
            return k;
        }

        public static string LocalizedText146() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760324), resourceCulture);
            return k;
        }

        /// <summary>
        /// LocalizedText147, LocalizedText148 and LocalizedText1492 are properties.
        /// LocalizedText150() after them is a method, and LocalizedText1512 and LocalizedText152
        /// return to property form.
        /// </summary>
        public static string LocalizedText147 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760367), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText148 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760376), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1492 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760516), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText150() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760535), resourceCulture);
            return k;
        }

        public static string LocalizedText1512 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760574), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText152 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760456), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText153() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760477), resourceCulture);
            return k;
        }

        public static string LocalizedText154 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760484), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText155 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760502), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText156 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760646), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText157 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760656), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText158 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760675), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText159() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760695), resourceCulture);
            return k;
        }

        public static string LocalizedText160 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760604), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText161 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760594), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// LocalizedText162() and LocalizedText163() sit between the property pairs
        /// LocalizedText160, LocalizedText161 and LocalizedText1642, LocalizedText165. Callers of
        /// this group must switch syntax twice.
        /// </summary>
        public static string LocalizedText162() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760632), resourceCulture);
            return k;
        }

        public static string LocalizedText163() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760778), resourceCulture);
            return k;
        }

        public static string LocalizedText1642 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760813), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText165 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760821), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText166 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760704), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1672 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760747), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText168() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760909), resourceCulture);
            return k;
        }

        public static string LocalizedText169 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760918), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText170() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760933), resourceCulture);
            return k;
        }

        public static string LocalizedText171() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760845), resourceCulture);
            return k;
        }

        public static string LocalizedText172() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752760853), resourceCulture);
            return k;
        }

        public static string LocalizedText173 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760892), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText174 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761032), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText175 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761041), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1762 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761082), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText177 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760964), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText178 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752760982), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText179() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761022), resourceCulture);
            return k;
        }

        public static string LocalizedText180 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761010), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText181 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761177), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// LocalizedText182() is a method between the properties LocalizedText181 and
        /// LocalizedText183. The alternation continues with the property LocalizedText1842 and the
        /// method LocalizedText185(), so copy the declaration rather than guess the syntax.
        /// </summary>
        public static string LocalizedText182() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761194), resourceCulture);
            return k;
        }

        public static string LocalizedText183 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761206), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText1842 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761096), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText185() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761108), resourceCulture);
            return k;
        }

        public static string LocalizedText186 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761129), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText187 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761150), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText188 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761286), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText189() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761299), resourceCulture);
            return k;
        }

        public static string LocalizedText190() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752761313), resourceCulture);
            return k;
        }

        public static string LocalizedText191 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761329), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText192 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761216), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText193 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761232), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText194 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752761279), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// LocalizedText195() is a method, while the seven accessors after it, LocalizedText196
        /// through LocalizedText202, are all properties.
        /// </summary>
        public static string LocalizedText195() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752775758), resourceCulture);
            return k;
        }

        public static string LocalizedText196 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752775775), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText197 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752775763), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText198 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752775779), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText199 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752775693), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText200 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752775711), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText201 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752775721), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText202 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752775728), resourceCulture);
                return k;
            }
        }

        /// <summary>
        /// LocalizedText203() and LocalizedText204() are methods, LocalizedText205 is a property,
        /// and LocalizedText206() through LocalizedText210() are methods.
        /// </summary>
        public static string LocalizedText203() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752775873), resourceCulture);
            return k;
        }

        public static string LocalizedText204() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752775910), resourceCulture);
            return k;
        }

        public static string LocalizedText205 {
            get {
                string k = ResourceManager().GetString(ResourceLookup.jl(1752775819), resourceCulture);
                return k;
            }
        }

        public static string LocalizedText206() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752775838), resourceCulture);
            return k;
        }

        public static string LocalizedText207() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752775850), resourceCulture);
            return k;
        }

        public static string LocalizedText208() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752775861), resourceCulture);
            return k;
        }

        public static string LocalizedText209() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752776000), resourceCulture);
            return k;
        }

        /// <summary>
        /// Last accessor of the class. A new entry is added by copying this shape with its own
        /// constant and choosing property or method form to match how callers will reference it.
        /// Once callers compile against a member, that form cannot change without updating them.
        /// </summary>
        public static string LocalizedText210() {
            string k = ResourceManager().GetString(ResourceLookup.jl(1752776019), resourceCulture);
            return k;
        }
    }
}

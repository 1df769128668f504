namespace App.Resources {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public sealed partial class Strings {
        
        public static string Label001 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776060), resourceCulture);
            }
        }
        
        public static string Label002 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775948), resourceCulture);
            }
        }
        
        public static string Label003 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775965), resourceCulture);
            }
        }
        
        public static string FetchLabel004() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775976), resourceCulture);
        }
        
        public static string FetchLabel005() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775994), resourceCulture);
        }
        
        public static string FetchLabel006() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776138), resourceCulture);
        }
        
        public static string FetchLabel007() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776152), resourceCulture);
        }
        
        public static string FetchLabel008() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776161), resourceCulture);
        }
        
        public static string Label009 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776072), resourceCulture);
            }
        }
        
        public static string Label010 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776089), resourceCulture);
            }
        }
        
        public static string Label011 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776102), resourceCulture);
            }
        }
        
        public static string FetchLabel012() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776123), resourceCulture);
        }
        
        public static string Label013 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776266), resourceCulture);
            }
        }
        
        public static string Label014 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776278), resourceCulture);
            }
        }
        
        public static string FetchLabel015() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776290), resourceCulture);
        }
        
        public static string Label016 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776206), resourceCulture);
            }
        }
        
        public static string Label017 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776214), resourceCulture);
            }
        }
        
        public static string Label018 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776234), resourceCulture);
            }
        }
        
        public static string Label019 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776251), resourceCulture);
            }
        }
        
        public static string Label020 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776398), resourceCulture);
            }
        }
        
        public static string Label021 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776408), resourceCulture);
            }
        }
        
        public static string FetchLabel022() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776425), resourceCulture);
        }
        
        public static string Label023 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776447), resourceCulture);
            }
        }
        
        public static string Label024 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776434), resourceCulture);
            }
        }
        
        public static string Label025 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776350), resourceCulture);
            }
        }
        
        public static string Label026 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776360), resourceCulture);
            }
        }
        
        public static string Label027 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776372), resourceCulture);
            }
        }
        
        public static string Label028 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776518), resourceCulture);
            }
        }
        
        public static string FetchLabel029() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776539), resourceCulture);
        }
        
        public static string FetchLabel030() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776575), resourceCulture);
        }
        
        public static string FetchLabel031() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776449), resourceCulture);
        }
        
        public static string Label032 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776484), resourceCulture);
            }
        }
        
        public static string FetchLabel033() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776503), resourceCulture);
        }
        
        public static string FetchLabel034() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776642), resourceCulture);
        }
        
        public static string FetchLabel035() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776685), resourceCulture);
        }
        
        public static string FetchLabel036() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776696), resourceCulture);
        }
        
        public static string FetchLabel037() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776587), resourceCulture);
        }
        
        public static string FetchLabel038() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776598), resourceCulture);
        }
        
        public static string Label039 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752776609), resourceCulture);
            }
        }
        
        public static string FetchLabel040() {
            return ResourceManager().GetString(ResourceLookup.jl(1752776626), resourceCulture);
        }
        
        public static string Label041 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774723), resourceCulture);
            }
        }
        
        public static string Label042 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774739), resourceCulture);
            }
        }
        
        public static string Label043 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774782), resourceCulture);
            }
        }
        
        public static global::System.Drawing.Icon AppIcon() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780263), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static string Label045 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774670), resourceCulture);
            }
        }
        
        public static string FetchLabel046() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774656), resourceCulture);
        }
        
        public static string FetchLabel047() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774679), resourceCulture);
        }
        
        public static string Label048 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774713), resourceCulture);
            }
        }
        
        public static string Label049 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774855), resourceCulture);
            }
        }
        
        public static string Label050 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774892), resourceCulture);
            }
        }
        
        public static string Label051 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774906), resourceCulture);
            }
        }
        
        public static string Label052 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774792), resourceCulture);
            }
        }
        
        public static string Label053 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774807), resourceCulture);
            }
        }
        
        public static string Label054 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774823), resourceCulture);
            }
        }
        
        public static string FetchLabel055() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774986), resourceCulture);
        }
        
        public static string Label056 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774997), resourceCulture);
            }
        }
        
        public static string Label057 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775012), resourceCulture);
            }
        }
        
        public static string FetchLabel058() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775028), resourceCulture);
        }
        
        public static string FetchLabel059() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774914), resourceCulture);
        }
        
        public static string FetchLabel060() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774959), resourceCulture);
        }
        
        public static string FetchLabel061() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775117), resourceCulture);
        }
        
        public static string FetchLabel062() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775151), resourceCulture);
        }
        
        public static string FetchLabel063() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775157), resourceCulture);
        }
        
        public static string FetchLabel064() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775047), resourceCulture);
        }
        
        public static string FetchLabel065() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775087), resourceCulture);
        }
        
        public static string FetchLabel066() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775095), resourceCulture);
        }
        
        public static string FetchLabel067() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775235), resourceCulture);
        }
        
        public static string Label068 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775276), resourceCulture);
            }
        }
        
        public static string FetchLabel069() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775293), resourceCulture);
        }
        
        public static string Label070 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775174), resourceCulture);
            }
        }
        
        public static string Label071 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775210), resourceCulture);
            }
        }
        
        public static string Label072 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775216), resourceCulture);
            }
        }
        
        public static string Label073 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775385), resourceCulture);
            }
        }
        
        public static string Label074 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775399), resourceCulture);
            }
        }
        
        public static string Label075 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775303), resourceCulture);
            }
        }
        
        public static string Label076 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775319), resourceCulture);
            }
        }
        
        public static string FetchLabel077() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775335), resourceCulture);
        }
        
        public static string Label078 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775351), resourceCulture);
            }
        }
        
        public static string Label079 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775492), resourceCulture);
            }
        }
        
        public static string Label080 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775505), resourceCulture);
            }
        }
        
        public static string Label081 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775550), resourceCulture);
            }
        }
        
        public static string Label082 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775433), resourceCulture);
            }
        }
        
        public static string Label083 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775445), resourceCulture);
            }
        }
        
        public static string Label084 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775457), resourceCulture);
            }
        }
        
        public static string Label085 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775631), resourceCulture);
            }
        }
        
        public static string FetchLabel086() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775643), resourceCulture);
        }
        
        public static string Label087 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775652), resourceCulture);
            }
        }
        
        public static string Label088 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775664), resourceCulture);
            }
        }
        
        public static string Label089 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775556), resourceCulture);
            }
        }
        
        public static string Label090 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752775573), resourceCulture);
            }
        }
        
        public static string FetchLabel091() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775595), resourceCulture);
        }
        
        public static string FetchLabel092() {
            return ResourceManager().GetString(ResourceLookup.jl(1752775605), resourceCulture);
        }
        
        public static string FetchLabel093() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773703), resourceCulture);
        }
        
        public static string FetchLabel094() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773736), resourceCulture);
        }
        
        public static string FetchLabel095() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773748), resourceCulture);
        }
        
        public static string FetchLabel096() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773635), resourceCulture);
        }
        
        public static string FetchLabel097() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773672), resourceCulture);
        }
        
        public static string FetchLabel098() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773685), resourceCulture);
        }
        
        public static string FetchLabel099() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773852), resourceCulture);
        }
        
        public static string FetchLabel100() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773865), resourceCulture);
        }
        
        public static string FetchLabel101() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773773), resourceCulture);
        }
        
        public static string FetchLabel102() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773784), resourceCulture);
        }
        
        public static string FetchLabel103() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773803), resourceCulture);
        }
        
        public static string FetchLabel104() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773811), resourceCulture);
        }
        
        public static string FetchLabel105() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773999), resourceCulture);
        }
        
        public static string FetchLabel106() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774015), resourceCulture);
        }
        
        public static string Label107 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773893), resourceCulture);
            }
        }
        
        public static string FetchLabel108() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773911), resourceCulture);
        }
        
        public static string FetchLabel109() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773947), resourceCulture);
        }
        
        public static string Label110 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774095), resourceCulture);
            }
        }
        
        public static string FetchLabel111() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774121), resourceCulture);
        }
        
        public static string FetchLabel112() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774143), resourceCulture);
        }
        
        public static string FetchLabel113() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774025), resourceCulture);
        }
        
        public static string FetchLabel114() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774042), resourceCulture);
        }
        
        public static string FetchLabel115() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774054), resourceCulture);
        }
        
        public static string FetchLabel116() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774208), resourceCulture);
        }
        
        public static string FetchLabel117() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774252), resourceCulture);
        }
        
        public static string FetchLabel118() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774266), resourceCulture);
        }
        
        public static string FetchLabel119() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774145), resourceCulture);
        }
        
        public static string FetchLabel120() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774188), resourceCulture);
        }
        
        public static string FetchLabel121() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774201), resourceCulture);
        }
        
        public static string FetchLabel122() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774364), resourceCulture);
        }
        
        public static string FetchLabel123() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774372), resourceCulture);
        }
        
        public static string FetchLabel124() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774284), resourceCulture);
        }
        
        public static string FetchLabel125() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774299), resourceCulture);
        }
        
        public static string FetchLabel126() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774314), resourceCulture);
        }
        
        public static string Label127 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774332), resourceCulture);
            }
        }
        
        public static string FetchLabel128() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774327), resourceCulture);
        }
        
        public static string FetchLabel129() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774468), resourceCulture);
        }
        
        public static string FetchLabel130() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774489), resourceCulture);
        }
        
        public static string Label131 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774505), resourceCulture);
            }
        }
        
        public static string FetchLabel132() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774518), resourceCulture);
        }
        
        public static string Label133 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774401), resourceCulture);
            }
        }
        
        public static string Label134 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774444), resourceCulture);
            }
        }
        
        public static string Label135 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774461), resourceCulture);
            }
        }
        
        public static string FetchLabel136() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774598), resourceCulture);
        }
        
        public static string Label137 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774618), resourceCulture);
            }
        }
        
        public static string Label138 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774635), resourceCulture);
            }
        }
        
        public static string Label139 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774645), resourceCulture);
            }
        }
        
        public static string Label140 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752774534), resourceCulture);
            }
        }
        
        public static string FetchLabel141() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774544), resourceCulture);
        }
        
        public static string FetchLabel142() {
            return ResourceManager().GetString(ResourceLookup.jl(1752774584), resourceCulture);
        }
        
        public static string Label143 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772679), resourceCulture);
            }
        }
        
        public static string Label144 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772716), resourceCulture);
            }
        }
        
        public static string Label145 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772734), resourceCulture);
            }
        }
        
        public static string Label146 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772620), resourceCulture);
            }
        }
        
        public static string FetchLabel147() {
            return ResourceManager().GetString(ResourceLookup.jl(1752772610), resourceCulture);
        }
        
        public static string Label148 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772627), resourceCulture);
            }
        }
        
        public static string FetchLabel149() {
            return ResourceManager().GetString(ResourceLookup.jl(1752772642), resourceCulture);
        }
        
        public static string FetchLabel150() {
            return ResourceManager().GetString(ResourceLookup.jl(1752772663), resourceCulture);
        }
        
        public static string FetchLabel151() {
            return ResourceManager().GetString(ResourceLookup.jl(1752772830), resourceCulture);
        }
        
        public static string Label152 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772837), resourceCulture);
            }
        }
        
        public static string Label153 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772859), resourceCulture);
            }
        }
        
        public static string Label154 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772739), resourceCulture);
            }
        }
        
        public static string Label155 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772776), resourceCulture);
            }
        }
        
        public static string Label156 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772797), resourceCulture);
            }
        }
        
        public static string Label157 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772787), resourceCulture);
            }
        }
        
        public static string Label158 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772933), resourceCulture);
            }
        }
        
        public static string Label159 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772954), resourceCulture);
            }
        }
        
        public static string Label160 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772965), resourceCulture);
            }
        }
        
        public static string FetchLabel161() {
            return ResourceManager().GetString(ResourceLookup.jl(1752772979), resourceCulture);
        }
        
        public static string Label162 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772865), resourceCulture);
            }
        }
        
        public static string Label163 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772881), resourceCulture);
            }
        }
        
        public static string Label164 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752772926), resourceCulture);
            }
        }
        
        public static string Label165 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773085), resourceCulture);
            }
        }
        
        public static string FetchLabel166() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773102), resourceCulture);
        }
        
        public static string Label167 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773110), resourceCulture);
            }
        }
        
        public static string FetchLabel168() {
            return ResourceManager().GetString(ResourceLookup.jl(1752772993), resourceCulture);
        }
        
        public static string FetchLabel169() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773033), resourceCulture);
        }
        
        public static string FetchLabel170() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773047), resourceCulture);
        }
        
        public static string FetchLabel171() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773210), resourceCulture);
        }
        
        public static string FetchLabel172() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773246), resourceCulture);
        }
        
        public static string Label173 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773122), resourceCulture);
            }
        }
        
        public static string Label174 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773143), resourceCulture);
            }
        }
        
        public static string Label175 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773157), resourceCulture);
            }
        }
        
        public static string Label176 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773179), resourceCulture);
            }
        }
        
        public static string Label177 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773321), resourceCulture);
            }
        }
        
        public static string Label178 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773337), resourceCulture);
            }
        }
        
        public static string Label179 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773351), resourceCulture);
            }
        }
        
        public static string FetchLabel180() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773369), resourceCulture);
        }
        
        public static string Label181 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773249), resourceCulture);
            }
        }
        
        public static string FetchLabel182() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773266), resourceCulture);
        }
        
        public static string Label183 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773307), resourceCulture);
            }
        }
        
        public static string FetchLabel184() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773469), resourceCulture);
        }
        
        public static string FetchLabel185() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773477), resourceCulture);
        }
        
        public static string Label186 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773389), resourceCulture);
            }
        }
        
        public static string Label187 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773397), resourceCulture);
            }
        }
        
        public static string Label188 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773439), resourceCulture);
            }
        }
        
        public static string FetchLabel189() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773570), resourceCulture);
        }
        
        public static string Label190 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773586), resourceCulture);
            }
        }
        
        public static string FetchLabel191() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773600), resourceCulture);
        }
        
        public static string Label192 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773623), resourceCulture);
            }
        }
        
        public static string FetchLabel193() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773532), resourceCulture);
        }
        
        public static string FetchLabel194() {
            return ResourceManager().GetString(ResourceLookup.jl(1752773549), resourceCulture);
        }
        
        public static string Label195 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773564), resourceCulture);
            }
        }
        
        public static string Label196 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752773555), resourceCulture);
            }
        }
        
        public static string Label197 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752771673), resourceCulture);
            }
        }
        
        public static string Label198 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752771691), resourceCulture);
            }
        }
        
        public static string Label199 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752771696), resourceCulture);
            }
        }
        
        public static string Label200 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752771611), resourceCulture);
            }
        }
        
        public static string Label201 {
            get {
                return ResourceManager().GetString(ResourceLookup.jl(1752771617), resourceCulture);
            }
        }
    }
}

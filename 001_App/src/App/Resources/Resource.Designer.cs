namespace App.Resources {
    public sealed partial class Resource {

        private static global::System.Globalization.CultureInfo resourceCulture;

        // Strings, AppResources and Resource are pieces of one split accessor: they read the same resources as Resources.
        private static global::System.Resources.ResourceManager ResourceManager() {
            return Resources.ResourceManager();
        }
        
        public static global::System.Drawing.Bitmap BitmapResource001() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788179), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource002() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752779936), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource003() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752779956), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource004() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781192), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource005() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781254), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource006() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780187), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource007() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780200), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource008() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788196), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource009() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788212), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource010() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788100), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource011() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788127), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource012() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788138), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource013() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788154), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource014() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788299), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource015() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788315), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource016() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788325), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource017() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788342), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource018() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788224), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource019() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788242), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource020() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788258), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource021() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788273), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource022() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788446), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource023() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788457), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource024() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788475), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource025() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788357), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource026() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788374), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource027() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788387), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource028() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788403), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource029() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788572), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource030() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788589), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource031() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788607), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource032() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780051), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource033() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788493), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource034() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752779789), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource035() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788486), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource036() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788496), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource037() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788516), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource038() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788534), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource039() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788672), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource040() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788689), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource041() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788709), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource042() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780149), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource043() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788729), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource044() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788620), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource045() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788637), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource046() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788627), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource047() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788670), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource048() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752780246), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource049() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788815), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource050() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788803), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource051() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788823), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource052() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788843), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource053() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788863), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource054() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788851), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource055() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788743), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource056() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788763), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource057() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788783), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource058() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788771), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource059() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788937), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource060() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788948), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource061() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788960), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource062() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788877), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource063() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788889), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource064() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788911), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource065() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752788914), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource066() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787034), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource067() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787040), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource068() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786958), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource069() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786962), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource070() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787000), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource071() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787142), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource072() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787153), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource073() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787197), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource074() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787081), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource075() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787095), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource076() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787135), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource077() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787275), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource078() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787282), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource079() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787327), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource080() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787201), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource081() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787243), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource082() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787405), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource083() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787415), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource084() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787452), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource085() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787441), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource086() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781410), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource087() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781430), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource088() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781223), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource089() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781243), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource090() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787335), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource091() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787354), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource092() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787347), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource093() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787388), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource094() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787532), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource095() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787551), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource096() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787560), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource097() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752794618), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource098() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781679), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource099() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781421), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource100() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787554), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource101() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787569), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource102() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781634), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource103() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787485), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource104() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787496), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource105() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787491), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource106() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752779922), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource107() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787504), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource108() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787652), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource109() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787672), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource110() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787692), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Icon IconResource111() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752781752), resourceCulture);
            return ((global::System.Drawing.Icon)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource112() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787680), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource113() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787700), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource114() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787595), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource115() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787610), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource116() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787623), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource117() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787789), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource118() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787803), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource119() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787810), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource120() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787720), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource121() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787730), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource122() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787764), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource123() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787924), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource124() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787855), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource125() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787885), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource126() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752787889), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource127() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786027), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource128() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786035), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource129() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785936), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource130() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752785982), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource131() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786122), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource132() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786131), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource133() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786164), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource134() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786050), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource135() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786090), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource136() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786096), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource137() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786264), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource138() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786277), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource139() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786290), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource140() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786197), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource141() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786237), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource142() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786374), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource143() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786411), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource144() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786308), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource145() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786325), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource146() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786364), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource147() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786510), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource148() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786519), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource149() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786558), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource150() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786443), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource151() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786454), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource152() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786467), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource153() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786629), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource154() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786651), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
        
        public static global::System.Drawing.Bitmap BitmapResource155() {
            object obj = ResourceManager().GetObject(ResourceLookup.jl(1752786668), resourceCulture);
            return ((global::System.Drawing.Bitmap)(obj));
        }
    }
}

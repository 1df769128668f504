/*
 * Turns a numeric item type into an icon name in two steps. DejTypIcony looks up an icon code in
 * the TypIcony table, and DejStringIkony turns that code into a name string. A type past the end
 * of the table gets code 99, which maps to "brak". Codes with no case get a resource string
 * instead.
 */
namespace CommonCore {
    public class Ikony {
        public Ikony() {}

        /// <summary>
        /// The array position is the item type, and each value is an icon code for DejStringIkony.
        /// Because DejTypIcony takes a byte, only positions 0 to 255 can be asked for, and any of
        /// those past the last entry is caught there.
        /// </summary>
        public static byte[] TypIcony = new byte[] {
            0,  21, 4,  3,  4,  20, 4,  7,  8, 
            3, 20, 21, 21,  4, 21, 52,  4, 52, 
           35,  2,  0,  0,  0,  0,  0,  0,  5, 
           21, 19, 42,  9, 10, 11, 12, 13, 14, 
           15,  5,  6, 21, 21, 21, 21, 33,  7, 
           16, 17, 15, 54, 11,  9, 10, 11, 11, 
           16, 10,  9, 11,  9, 60, 28, 29, 30, 
           31, 32, 34, 50, 54, 11, 12, 27, 49, 
           11, 12, 15, 15, 15, 12, 17, 11, 39, 
           40, 40, 39, 51, 51, 40, 13, 65, 50, 
           43, 55, 61, 18, 61, 64, 18, 18, 18,
           18, 53,  4, 53,  3,  4,  3,  0, 18, 
           52,  4, 52,  0, 52,  4, 52,  0, 61, 
           52,  4,  0, 52,  4,  0, 18, 68, 69, 
           69, 70, 72,  4,  0, 73,  4,  0, 72, 
            4,  0, 72,  4,  0,  4, 63, 52,  4, 
            0, 18, 71, 18, 18, 18,  6, 43, 18, 
           50,  5,  4, 50, 15, 73, 73
        };

        /// <summary>
        /// Codes 0 to 73 and 99 have fixed names. Every other byte value falls through to the
        /// default, so the method never returns because no case matched.
        /// </summary>
        public static string DejStringIkony(byte ikona) {
            switch (ikona) {
                case 0: return "index";
                case 1: return "info";
                case 2: return "info_red";
                case 3: return "bookmark";
                case 4: return "bookmark_blue";
                case 5: return "bookmark_green";
                case 6: return "bookmark_red";
                case 7: return "bookmark_violet";
                case 8: return "bookmark_white";
                case 9: return "bookmark_yellow";
                case 10: return "add";
                case 11: return "pencil_blue";
                case 12: return "remove";
                // Unlike its neighbours, code 13 takes its name from the project resources.
                case 13: return CommonCore.Properties.Resources.Prace;
                case 14: return "clock_blue";
                case 15: return "clock_red";
                case 16: return "bookmarks";
                case 17: return "bookmarks_blue";
                case 18: return "bookmarks_green";
                case 19: return "bookmarks_orange";
                case 20: return "bookmarks_red";
                case 21: return "bookmarks_white";
                case 22: return "bookmarks_yellow";
                case 23: return "comment";
                case 24: return "comment_blue";
                case 25: return "comment_green";
                case 26: return "comment_orange";
                case 27: return "comment_red";
                case 28: return "comment_violet";
                case 29: return "comment_white";
                case 30: return "comment_yellow";
                case 31: return "comments";
                case 32: return "comments_blue";
                case 33: return "comments_green";
                case 34: return "comments_orange";
                case 35: return "comments_red";
                case 36: return "comments_violet";
                case 37: return "comments_white";
                case 38: return "comments_yellow";
                case 39: return "flag_blue";
                case 40: return "flag_green";
                case 41: return "flag_orange";
                case 42: return "flag_red";
                case 43: return "flag_violet";
                case 44: return "flag_white";
                case 45: return "flag_yellow";
                case 46: return "flags_blue";
                case 47: return "flags_green";
                case 48: return "flags_orange";
                case 49: return "flags_red";
                case 50: return "flags_violet";
                case 51: return "folder";
                case 52: return "folder_blue";
                case 53: return "folder_green";
                case 54: return "folder_orange";
                case 55: return "folder_red";
                case 56: return "folder_violet";
                case 57: return "folder_white";
                case 58: return "folder_yellow";
                case 59: return "folders";
                case 60: return "folders_blue";
                case 61: return "folders_green";
                case 62: return "folders_orange";
                case 63: return "folders_red";
                case 64: return "folders_violet";
                case 65: return "folders_white";
                case 66: return "folders_yellow";
                case 67: return "tag";
                case 68: return "tag_blue";
                case 69: return "tag_green";
                case 70: return "tag_orange";
                case 71: return "tag_red";
                case 72: return "tag_violet";
                case 73: return "tag_yellow";
                // 99 is the code DejTypIcony returns for an unknown type. The combined lookup
                // therefore ends here rather than at the default.
                case 99: return "brak";
                // Reached for codes 74 to 98 and 100 to 255.
                default: return CommonCore.Properties.Resources.sNenalezeno;
            }
        }

        /// <summary>
        /// Worked example: type 1 reads TypIcony[1] = 21, and DejStringIkony(21) then gives
        /// "bookmarks_white".
        /// </summary>
        public static byte DejTypIcony(byte Typ) {
            try {
                return TypIcony[Typ];
            }catch {
                return 99;
            }
        }   
    }
}

/*
 * Exposes static accessors on AppResources that fetch strings, icons and bitmaps by fixed key.
 * Every member calls ResourceManager() and passes resourceCulture, so the culture in effect at the
 * moment of each call picks the variant, and nothing is cached here. String members return
 * GetString's result as is. Image members take GetObject's result and cast it to
 * System.Drawing.Icon or System.Drawing.Bitmap. Members differ only in key and return type; some
 * are properties and others parameterless methods that behave the same way.
 */
namespace App.Resources {
    
    
    public sealed partial class AppResources {
        
        /// <summary>
        /// Parameterless method form of a string lookup. It behaves like the property getters below
        /// and runs a fresh lookup on every call rather than returning a stored value.
        /// </summary>
        public static string GetText01() {
            // The key literal is passed as is, so it has to match the stored entry name character
            // for character. Renaming the entry without editing this literal breaks the link, and
            // the compiler cannot catch it because the key is only a string.
            string k = ResourceManager().GetString("rNxkDLGKa5LiMegpCTzMnM", resourceCulture);
            // The result is returned unchanged, with no fallback or null check, so whatever the
            // lookup yields for an absent entry or culture reaches the caller directly.
            return k;
        }
        
        /// <summary>
        /// Property form of the same lookup. The getter does work on each read, so two reads
        /// perform two lookups and can differ if resourceCulture changed in between.
        /// </summary>
        public static string Text02 {
            get {
                // resourceCulture is read here when the getter runs, not captured once, so code
                // that sets it before reading gets the text for the newly chosen culture.
                string k = ResourceManager().GetString("vua4bjxMaTIcdsfmNoF2e", resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// GetText02 and the property Text02 pass different keys, so they return different entries
        /// even though their names are alike.
        /// </summary>
        public static string GetText02() {
            string k = ResourceManager().GetString("xwrPNdwLQpUQzhPqRFTWSERXoomOoG", resourceCulture);
            return k;
        }
        
        /// <summary>
        /// The numbers in member names do not form one sequence (Text02, Text032, Text04). Callers
        /// bind to these exact public names, so renaming one breaks every call site that uses it.
        /// </summary>
        public static string Text032 {
            get {
                string k = ResourceManager().GetString("FvoTJqwNpmJkviJybgYc4QLKjVG", resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Takes no arguments, so the entry is chosen only by the fixed key plus the current
        /// resourceCulture.
        /// </summary>
        public static string GetText03() {
            string k = ResourceManager().GetString("Hqpwwqdkjcvgq6Yfvknq3", resourceCulture);
            return k;
        }
        
        public static string Text04 {
            get {
                string k = ResourceManager().GetString("H5NctnPFB69JFs8XTsnon", resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Like the other property getters, this one has no setter, so the text can be changed only
        /// in the stored entry, not from code.
        /// </summary>
        public static string Text052 {
            get {
                string k = ResourceManager().GetString("mA0MEQelSzKuC1jUCBIyc4G9WbU", resourceCulture);
                return k;
            }
        }
        
        public static string Text06 {
            get {
                string k = ResourceManager().GetString("IlWPonoKDMW2P9v3QanwzKyYy5j", resourceCulture);
                return k;
            }
        }
        
        public static string Text07 {
            get {
                string k = ResourceManager().GetString("HwOmwPBrphxQ4ueNqt2iAtbY1277x1", resourceCulture);
                return k;
            }
        }
        
        public static string Text092 {
            get {
                string k = ResourceManager().GetString("Nv7n3cqOSP3SPQcJEDVG1b6J", resourceCulture);
                return k;
            }
        }
        
        public static string Text102 {
            get {
                string k = ResourceManager().GetString("muXZA6nHEcUKGPuhekvzG", resourceCulture);
                return k;
            }
        }
        
        public static string Text11 {
            get {
                string k = ResourceManager().GetString("N8HbmMaL5fuPEF", resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Property and method forms behave the same and only the key decides the text. Turning one
        /// form into the other keeps the result only if the key literal is carried over unchanged.
        /// </summary>
        public static string Text13 {
            get {
                string k = ResourceManager().GetString("qKrSJpOyDW7UKtEsEnso43L7fd4lk", resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// ResourceManager() is invoked again on each call, so any cost or exception from obtaining
        /// that object occurs on every access, not once.
        /// </summary>
        public static string GetText04() {
            string k = ResourceManager().GetString("WknyVswXqjfB3Y", resourceCulture);
            return k;
        }
        
        public static string Text142 {
            get {
                string k = ResourceManager().GetString("LtrVkxw6y2JoyKWxBk", resourceCulture);
                return k;
            }
        }
        
        public static string GetText05() {
            string k = ResourceManager().GetString("FwKy6oXKQBvu", resourceCulture);
            return k;
        }
        
        /// <summary>
        /// Image accessors call GetObject instead of GetString because the entry is returned as an
        /// object, which the accessor then hands back typed as System.Drawing.Icon.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon06() {
            // The value is held as object here, and its runtime type is checked only by the cast
            // that follows.
            object k = ResourceManager().GetObject("baXjwiGDWacYJ8ZJdicuWFqqAoryI6o772ADV6qtVDu990pNwS3HrM4VHvuJj", resourceCulture);
            // This explicit reference cast passes null through unchanged. It throws
            // InvalidCastException if the entry holds any other type, for example a Bitmap stored
            // under this key; no conversion between Bitmap and Icon takes place.
            return ((global::System.Drawing.Icon)(k));
        }
        
        public static global::System.Drawing.Icon GetIcon07() {
            object k = ResourceManager().GetObject("1aNnM1y5B8doDeiN0b7ZD8L1AHIk8hqa", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        public static global::System.Drawing.Icon GetIcon08() {
            object k = ResourceManager().GetObject("7No4CNtZdwhjGF6r7lYVZYrNOeYqUNxY", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        /// <summary>
        /// String and image members are mixed in one class, and the keys give no hint of kind, so
        /// the return type declared on each member is the only guide to what an entry holds.
        /// </summary>
        public static string Text16 {
            get {
                string k = ResourceManager().GetString("ji6CWamaXckDGcGLGMwKcDUiWxhByF", resourceCulture);
                return k;
            }
        }
        
        public static string GetText09() {
            string k = ResourceManager().GetString("7Wza513uNmzaawsYexHcJgqKcQVdndH4", resourceCulture);
            return k;
        }
        
        public static string GetText10() {
            string k = ResourceManager().GetString("5mFQgWBKWrkuOfFBMH7aFZmaUCp3YK4", resourceCulture);
            return k;
        }
        
        public static string Text17 {
            get {
                string k = ResourceManager().GetString("Dojac0cEKXA5BJ8rMTU6eO3z0xMO1NG", resourceCulture);
                return k;
            }
        }
        
        public static string GetText11() {
            string k = ResourceManager().GetString("dsbDrNPvCKOYnqq991swg", resourceCulture);
            return k;
        }
        
        public static string Text182 {
            get {
                string k = ResourceManager().GetString("eYFetpA3iQdmaweA5c8x97MtEiv8Ur6zo2K3F", resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// Nothing here validates the key, so a mistyped literal still compiles and shows up only
        /// when the lookup runs.
        /// </summary>
        public static string GetText12() {
            string k = ResourceManager().GetString("2xMi9Yi7zskntNuVlSwhBsOfjpZsHCGx30ekr7", resourceCulture);
            return k;
        }
        
        public static string GetText13() {
            string k = ResourceManager().GetString("2wgBnXqRMT2SL2MfeLMsmyT05qqnggFASvtsNJ64", resourceCulture);
            return k;
        }
        
        /// <summary>
        /// GetText14 through GetText18 are independent lookups, and none of them depends on another
        /// having run first.
        /// </summary>
        public static string GetText14() {
            string k = ResourceManager().GetString("GS0s6dWgs5d7rSoVZXCqqh2JKQRz5CdC", resourceCulture);
            return k;
        }
        
        public static string GetText15() {
            string k = ResourceManager().GetString("JETEtAoAXUR3D0FT6yfL6TrbcxszrMyyt", resourceCulture);
            return k;
        }
        
        public static string GetText16() {
            string k = ResourceManager().GetString("srKoEdxbAf6vViWOr70vCKW4kxBA9MO", resourceCulture);
            return k;
        }
        
        public static string GetText17() {
            string k = ResourceManager().GetString("cqEgsjyiAVWbCvT1kRnXXpEYhPXTKcnWb", resourceCulture);
            return k;
        }
        
        public static string GetText18() {
            string k = ResourceManager().GetString("6YJe2Kh390mUZhE4l4FqjtsMptAswjrCz0Up", resourceCulture);
            return k;
        }
        
        /// <summary>
        /// A new text follows this same pattern: a static property or method that calls
        /// ResourceManager().GetString with the entry's key and resourceCulture and returns the
        /// result.
        /// </summary>
        public static string Text19 {
            get {
                string k = ResourceManager().GetString("Lkp8NQA5b4AzsFTgXLrlQ", resourceCulture);
                return k;
            }
        }
        
        public static string Text202 {
            get {
                string k = ResourceManager().GetString("aqC6oyIhx9wL9VTf6wtnpb3lTv6x", resourceCulture);
                return k;
            }
        }
        
        public static string Text21 {
            get {
                string k = ResourceManager().GetString("cvrNfCAWO53oOYrVxabjEPT6ONIheaO", resourceCulture);
                return k;
            }
        }
        
        public static string Text232 {
            get {
                string k = ResourceManager().GetString("Nhnqk8yGcaxsgNvTdDJkqly", resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// These members are static and keep no state of their own, so they can be called without
        /// an AppResources instance.
        /// </summary>
        public static string GetText19() {
            string k = ResourceManager().GetString("QR617lzFvJfQlPEkfynkgjbjdvZJ6iW", resourceCulture);
            return k;
        }
        
        public static string GetText20() {
            string k = ResourceManager().GetString("XksDmmMmzuAwq1AcaHZeVvmvlAwwl", resourceCulture);
            return k;
        }
        
        public static string GetText21() {
            string k = ResourceManager().GetString("ukGL9lJauTvFshF60EPwlxAsYsAxJIaW", resourceCulture);
            return k;
        }
        
        public static string Text242 {
            get {
                string k = ResourceManager().GetString("l5ukFUGZuciwThn4ByogfdKLSc", resourceCulture);
                return k;
            }
        }
        
        public static string Text252 {
            get {
                string k = ResourceManager().GetString("VTW4dFUm2Vtd4iVhAqEUFdF51OajeEIB49BEsY", resourceCulture);
                return k;
            }
        }
        
        public static string Text26 {
            get {
                // This key contains characters outside ASCII, and the source file's encoding must
                // keep them intact, because changing any one character makes the literal name a
                // different entry.
                string k = ResourceManager().GetString("EfXYCvdkHrwOprGtSXħRGxRλhRUF", resourceCulture);
                return k;
            }
        }
        
        public static string GetText22() {
            string k = ResourceManager().GetString("V6Aym5nElvorI1ju0yH8i", resourceCulture);
            return k;
        }
        
        /// <summary>
        /// Neighbouring keys have similar lengths but are unrelated names. Copying one literal into
        /// another accessor by mistake returns that other entry's text instead of failing.
        /// </summary>
        public static string GetText23() {
            string k = ResourceManager().GetString("dceD71HvylqPFktH1Anj6", resourceCulture);
            return k;
        }
        
        public static string GetText24() {
            string k = ResourceManager().GetString("wIbsa3ypMgo9lO7Z3ya0z", resourceCulture);
            return k;
        }
        
        public static string Text292 {
            get {
                string k = ResourceManager().GetString("1RkrsyWqfcmrbiMBEfzdm", resourceCulture);
                return k;
            }
        }
        
        public static string Text302 {
            get {
                string k = ResourceManager().GetString("6tKi6pSrrjIFPOkIzb7zWiw", resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// The whole literal is passed as the name, so a shortened or trimmed key names a different
        /// entry.
        /// </summary>
        public static string GetText25() {
            string k = ResourceManager().GetString("zFiWcbgHqZO0gEBicbZE1anK8SSuaTsbF1f2xZ", resourceCulture);
            return k;
        }
        
        public static string GetText26() {
            string k = ResourceManager().GetString("5lvjsNvU28Dr9aJIE3biA3nkk", resourceCulture);
            return k;
        }
        
        public static string GetText27() {
            string k = ResourceManager().GetString("Fx4tKT1NVt9pDgiador3X", resourceCulture);
            return k;
        }
        
        public static string GetText28() {
            string k = ResourceManager().GetString("GTEtwEyhNKXkKjZapzucK4W218oHWZy", resourceCulture);
            return k;
        }
        
        public static string GetText29() {
            string k = ResourceManager().GetString("kBaBxg4HnBdlWmh4rGkXx4wrpwvkgDBlEyo19s", resourceCulture);
            return k;
        }
        
        public static string GetText30() {
            string k = ResourceManager().GetString("zevBeujdqH5oofsSopQji2s2jwdcpk", resourceCulture);
            return k;
        }
        
        public static string GetText31() {
            string k = ResourceManager().GetString("eDOzOhuXJf4zFograzmaUjYp3Jf3eB4iQQg", resourceCulture);
            return k;
        }
        
        public static string GetText32() {
            string k = ResourceManager().GetString("T0Wol3oCi4yqbPgqTWEr1", resourceCulture);
            return k;
        }
        
        public static string GetText33() {
            string k = ResourceManager().GetString("HeFo8N8nYaoXkF2ygLXwq", resourceCulture);
            return k;
        }
        
        public static string GetText34() {
            string k = ResourceManager().GetString("PaQyCtyIiNVukYjL9aqp2JU", resourceCulture);
            return k;
        }
        
        /// <summary>
        /// Text312 and Text32 are separate properties reading separate keys, and their similar
        /// numbering does not link them.
        /// </summary>
        public static string Text312 {
            get {
                string k = ResourceManager().GetString("YNbsOxpHiQKE5O19qLoWp", resourceCulture);
                return k;
            }
        }
        
        public static string Text32 {
            get {
                string k = ResourceManager().GetString("COLbkgxEkhiimMrmK5d0UpBXtF44Bi", resourceCulture);
                return k;
            }
        }
        
        public static string Text332 {
            get {
                string k = ResourceManager().GetString("hj0xUekqAkQUNpEHjQXqS6BozAKQ6aBe5Igr", resourceCulture);
                return k;
            }
        }
        
        public static string Text342 {
            get {
                string k = ResourceManager().GetString("4Q0YHj6UKyNR2wKLxoJbtU7Gz", resourceCulture);
                return k;
            }
        }
        
        public static string GetText35() {
            string k = ResourceManager().GetString("b9SbkmXSSOPI6bI3wabgvyFJBT5C", resourceCulture);
            return k;
        }
        
        public static string Text352 {
            get {
                string k = ResourceManager().GetString("mwmyvIPECEU2RxZfo3wMM", resourceCulture);
                return k;
            }
        }
        
        /// <summary>
        /// The long key is still a single literal argument. Splitting it with string concatenation
        /// would give the same string, but any added space or line break inside it would not.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon362() {
            object k = ResourceManager().GetObject("MYMf5emDGLvl6CTQC8VihfQGkhzQnNVuW1j0JT5Db4SBoF68xOwORvBq8r128NTDOzwDmueUzVTJWUc7oSP70p6JHzVkkeUu6spalRoOrZGF7IjNdeF7eo8N7b8HCfm92LkjkwUqyVZ9nEip5Da1boBqkfKFbdjNa9vxXzVXEf1PW960OWLU", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        public static global::System.Drawing.Icon GetIcon37() {
            object k = ResourceManager().GetObject("ayFJlTjIgduzsDef0KGxpQekxJ2VqEHC6s2OKbr8F0kUqa6Arja6yGpukaz3aRR61IPycnZ41MMItjv", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        /// <summary>
        /// Bitmap accessors follow the icon pattern but cast to System.Drawing.Bitmap, so the entry
        /// under this key must be a Bitmap or null for the call to succeed.
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap38() {
            object k = ResourceManager().GetObject("ZwEXcH24fZ2hcvgznXZ1AbkebL0uLxs4MrvmAsSO5qYbKq8W5bd7Yx37MXyxx0a1CKmZ5Pb0neIJeyeY08YbEz2oKVLnyN", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        public static global::System.Drawing.Icon GetIcon39() {
            object k = ResourceManager().GetObject("hkoAiqOQynQFfasdgqQ2CPehN9M1csVRJk0Tut1Ymgkq6mhhni1Ze3W7Hmppu", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        public static global::System.Drawing.Icon GetIcon40() {
            object k = ResourceManager().GetObject("hVTsQvOTmXFqwgxWrVyXozmgB", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap412() {
            object k = ResourceManager().GetObject("TvJ8nJ3kASyk6i51VYUQMQPqanEwqEOCwUUI", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap42() {
            object k = ResourceManager().GetObject("csvxuQ5sAwOOo4S3LVviRagkHwIOzDipnPdQhckwC93VFwO2Wo5eEacpQ3UEW0v0D", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap432() {
            object k = ResourceManager().GetObject("amxjtjdm9pSXithUj9ajLomcNbeIKomLs34HBl", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        /// <summary>
        /// Icons and bitmaps are interleaved in this list. Changing an entry's kind means changing
        /// the return type and the cast together, or the cast throws at run time.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon442() {
            object k = ResourceManager().GetObject("4qt9UKPloPmymx9IJUnVL9SleDAkShBWCyYC5LV8OzCoo3lYFIVyEB0sXp2sT2zeqKy8BK5f2KdKnnssFti", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap45() {
            object k = ResourceManager().GetObject("khCsTMwrfMsVBnp7Ful4WtMUrktomST10lVvMsGPAuencVJmkNRtRa8svO4bLmdg", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap46() {
            object k = ResourceManager().GetObject("SEEd4MmjX7AONjWUGayDvPwDaqAsNmEdo3ovuolx4R4iadbvn", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        /// <summary>
        /// Differs from GetBitmap48 only in key. An Icon stored under either key makes the call
        /// throw InvalidCastException instead of returning a converted image.
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap47() {
            object k = ResourceManager().GetObject("gUpjgVwSvPAaol15ex4YgXlHwKg27K4LVYS", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap48() {
            object k = ResourceManager().GetObject("F974gLsTUwHRrxcgkWBL3Ij3wLfxE5cVYw65Ddg", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        public static global::System.Drawing.Icon GetIcon492() {
            object k = ResourceManager().GetObject("yCSQowyvDLNZ6hnofYw9xErkpwXcy2wos14ww00EIz1gXJelm5Y7NwdLI9I62VCef", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        public static global::System.Drawing.Icon GetIcon502() {
            object k = ResourceManager().GetObject("yxE5ypbjuChsgFm5oooACZHFdfRKHgEi4x", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        public static global::System.Drawing.Icon GetIcon512() {
            object k = ResourceManager().GetObject("Iqrn2X8YYYua45m4RJ8jCtsu9EBASn01IUuMLvvrvsrU24IWySHVeL5i8s0m7p0Q0sQvuwYg9wehUDNUcky", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        public static global::System.Drawing.Icon GetIcon522() {
            object k = ResourceManager().GetObject("mjVpZSTikYUfTvrviNT7egKysuLHhbsVz1LSFwi", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        public static global::System.Drawing.Icon GetIcon532() {
            object k = ResourceManager().GetObject("IrMeGvBYDbvrHGpbqsNHxBDiQbb6NOyDz8ITpJLC7ApfNVvEgdwDn5YbsjkJ2W8I1IAQ2GgKPyzmutMasep", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        /// <summary>
        /// The lookup and the cast both happen on every call, and this accessor adds no caching or
        /// copying of its own, so each call returns whatever object the lookup hands back that
        /// time.
        /// </summary>
        public static global::System.Drawing.Bitmap GetBitmap54() {
            object k = ResourceManager().GetObject("2VYTG2WD7hIfh8DMhHX", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap552() {
            object k = ResourceManager().GetObject("ZXVICiK6Hfnk0cojcamyT0C6Xq6hyyXH5v22", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap562() {
            object k = ResourceManager().GetObject("0KzWQvB10MD1BhgVAKLrAJ7wW71hNq0hXkj6", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap572() {
            object k = ResourceManager().GetObject("0pYaabEEBuadcuMrySyYOgAldua87p42HeZ", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        public static global::System.Drawing.Bitmap GetBitmap58() {
            object k = ResourceManager().GetObject("xzIahw63nydQezKCvaoeo0ZVvjezDlfzkzOqduqSFmRwb", resourceCulture);
            return ((global::System.Drawing.Bitmap)(k));
        }
        
        /// <summary>
        /// As with the other image accessors, a null result reaches the caller as null, so code
        /// that draws the image has to handle that case itself.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon592() {
            object k = ResourceManager().GetObject("hCcM44EgkgVaE8auxYcgoGgtFBGhlOnbUFWZWHCbW2KVfqiby1MlylvbZlhSlGphVWE5EVNfNVvHyLzzuPZJisaxQp72irOM01iRuCdCugI6NP0HiGRKaxypJMk2rQgLVRTaMl1oi5h4c1uGa6xG8dzcIOGoKaVk3kHzzxwLtck1", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
        
        /// <summary>
        /// Same Icon lookup and cast as above. A non-Icon entry under this key throws here, at the
        /// call, rather than later where the caller uses the result.
        /// </summary>
        public static global::System.Drawing.Icon GetIcon602() {
            object k = ResourceManager().GetObject("O5wXtLpGpxToLLIhVzTSbqkz8wjvyCDKfwSig9yMxkN9BXGDJiy4Z3dMt6c8vY2xV05rAuLdA", resourceCulture);
            return ((global::System.Drawing.Icon)(k));
        }
    }
}

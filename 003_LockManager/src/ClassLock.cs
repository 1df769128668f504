/*
 * Keeps a per-machine record on a remote endpoint and reads it back. ClassLock copies the caller's
 * UserIP fields into a fresh UserIP tagged with an operation value. It serializes that into a flat
 * key/value text, sends it with PostMessage to the URI in location, and parses any reply back with
 * DeserializeUserIP. UserIP holds the record and builds the Sign value by hashing the user name,
 * domain, an environment variable and a WMI-read value. Load only accepts a reply whose Sign
 * matches the caller's. The parameterless Load registers a new record through Save when the lookup
 * returns no IP.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace LockManager
{
    
    /// <summary>
    /// Client for the remote record store, with a hand-written serializer and parser, since only
    /// string splitting and Regex.Unescape are used here.
    /// </summary>
    public class ClassLock
    {
        /// <summary>
        /// Target of every request: PostMessage passes it to new Uri, so it must hold an absolute
        /// URI or every call returns an empty reply.
        /// </summary>
        readonly string location = LookupHelper.aj(728611442);
       
        public ClassLock()
        {

        }
        public override string ToString()
        {
            return location;
        }

        /// <summary>
        /// Builds the result one character at a time. Each of eight control or punctuation
        /// characters (\r, \n, \t, ", \\, /, \b, \f) is swapped for its own LookupHelper.aj value,
        /// and every other character is copied as is.
        /// </summary>
        public string Escape(string ret)
        {
            var s = string.Empty;
            // With a null input, ret?.Length is null, so the comparison is false and the method
            // returns an empty string rather than throwing.
            for (var i = 0; i < ret?.Length; i++)
            {
                var chr = ret[i];
                s += chr == '\r' ? LookupHelper.aj(728611329) :
                chr == '\n' ? LookupHelper.aj(728611352) :
                chr == '\t' ? LookupHelper.aj(728611347) :
                chr == '"' ? LookupHelper.aj(728611370) :
                chr == '\\' ? LookupHelper.aj(728611365) :
                chr == '/' ? LookupHelper.aj(728611388) :
                chr == '\b' ? LookupHelper.aj(728611383) :
                chr == '\f' ? LookupHelper.aj(728611406) :
                chr.ToString();
            }
            return s;
        }
        /// <summary>
        /// Splits on every comma, then rejoins pieces that belong to one bracketed value. A piece
        /// holding the LookupHelper.aj(728611556) marker absorbs the following pieces until it
        /// holds the aj(728611541) marker. Both markers are then replaced by aj(728611546).
        /// </summary>
        public List<string> JSONSplitToList(string json)
        {
            var ret = json.Split(',').ToList();
            for (int i = 0; i < ret.Count; i++)
            {
                // Rewrites the aj(728611574) value to aj(728611580) in each piece before the
                // marker check. DeserializeUserIP uses aj(728611580) to rejoin a value that was
                // split on ':'.
                if (ret[i].Contains(LookupHelper.aj(728611574))) ret[i] = ret[i].Replace(LookupHelper.aj(728611574), LookupHelper.aj(728611580));



                if (ret[i].Contains(LookupHelper.aj(728611556)))
                {
                    // start keeps the opening piece while i moves to the next one. RemoveAt(i)
                    // shifts the list left, so i keeps pointing at the next piece to merge, and
                    // the loop stops at the end of the list if the closing marker never appears.
                    var start = i++;
                    while (i < ret.Count && !ret[start].Contains(LookupHelper.aj(728611541)))
                    {
                        ret[start] += LookupHelper.aj(728611565) + ret[i];
                        ret.RemoveAt(i);
                    }
                    ret[start] = ret[start].Replace(LookupHelper.aj(728611556), LookupHelper.aj(728611546)).Replace(LookupHelper.aj(728611541), LookupHelper.aj(728611546));
                }
            }
            return ret;
        }
        /// <summary>
        /// Emits the fields in a fixed order, each as prefix + value + aj(728611546), joined with
        /// aj(728611565) and wrapped in aj(728611776)/aj(728611784). IPList is not written. A null
        /// field such as IP_To, which Clear never sets, concatenates as an empty string.
        /// </summary>
        internal string SerializeUserIP(ref UserIP user)
        {
            // The tenth entry always carries the constant 1000 and has no closing aj(728611546).
            // Only Sign and PGPPublic go through Escape. Both dates use the aj(728611711) format,
            // which ParseDate must be able to read back.
            var ret = new System.Collections.Generic.List<string>
            {
                LookupHelper.aj(728611522) + user.method+ LookupHelper.aj(728611546),
                LookupHelper.aj(728611507) + user.IP + LookupHelper.aj(728611546),
                LookupHelper.aj(728611492) + user.IP_To + LookupHelper.aj(728611546),
                LookupHelper.aj(728611476)+ user.Country+ LookupHelper.aj(728611546),
                LookupHelper.aj(728611458) + user.AccessTime.ToString(LookupHelper.aj(728611711))+ LookupHelper.aj(728611546),
                LookupHelper.aj(728611669) + user.ExpireTime.ToString(LookupHelper.aj(728611711))+ LookupHelper.aj(728611546),
                LookupHelper.aj(728611662)+ user.Version+ LookupHelper.aj(728611546),
                LookupHelper.aj(728611644) + user.User+ LookupHelper.aj(728611546),
                LookupHelper.aj(728611631) + user.Company+ LookupHelper.aj(728611546),
                LookupHelper.aj(728611613)+ 1000UL.ToString(),
                LookupHelper.aj(728611595)+ Escape(user.Sign)+ LookupHelper.aj(728611546),
                LookupHelper.aj(728611834)+Escape(user.PGPPublic)+ LookupHelper.aj(728611546),
                LookupHelper.aj(728611798)+ user.NumberOfUse.ToString()+ LookupHelper.aj(728611546)
            };
            return LookupHelper.aj(728611776) + string.Join(LookupHelper.aj(728611565), ret.ToArray()) + LookupHelper.aj(728611784);
        }
        /// <summary>
        /// Starts from a cleared UserIP, so any key missing from the reply keeps its Clear value.
        /// Each piece is parsed in its own try, so a malformed piece is skipped without losing the
        /// rest.
        /// </summary>
        internal UserIP DeserializeUserIP(string json)
        {
            var user = new UserIP();
            // Drops two characters from each end. For a 7-character reply, Substring(2, 3) keeps
            // indices 2 to 4. The length is taken before Trim, so surrounding whitespace shifts
            // the cut.
            if (json.Length > 4)
                json = json.Trim().Substring(2, json.Length - 4);
            foreach (var node in JSONSplitToList(json))
            {
                try
                {
                    // Splitting on ':' also cuts values that contain colons. attr1 rejoins every
                    // part after the key with aj(728611580).
                    var attr = node.Replace(LookupHelper.aj(728611546), string.Empty).Split(':');
                    var attr0 = attr[0];
                    var attr1 = string.Join(LookupHelper.aj(728611580), attr.ToList().Skip(1).ToArray());
                    // Maps the key text to a case number. Keys not listed give -1, which no case
                    // handles, so they are ignored.
                    switch (attr0 switch { var select when select == LookupHelper.aj(728611760) => 0, var select when select == LookupHelper.aj(728611749) => 1, var select when select == LookupHelper.aj(728611754) => 2, var select when select == LookupHelper.aj(728611742) => 3, var select when select == LookupHelper.aj(728611712) => 4, var select when select == LookupHelper.aj(728610930) => 5, var select when select == LookupHelper.aj(728610937) => 6, var select when select == LookupHelper.aj(728610923) => 7, var select when select == LookupHelper.aj(728610904) => 8, var select when select == LookupHelper.aj(728610889) => 9, var select when select == LookupHelper.aj(728610876) => 10, var select when select == LookupHelper.aj(728610860) => 11, var select when select == LookupHelper.aj(728610842) => 12, _ => -1 })
                    {
                        case 0:
                            user.method = attr1;
                            break;
                        case 1:
                            user.IP = attr1;
                            break;
                        case 2:
                            user.IP_To = attr1;
                            break;
                        case 3:
                            user.Country = Regex.Unescape(attr1);
                            break;
                        case 4:
                            user.Version = attr1;
                            break;
                        case 5:
                            user.User = attr1;
                            break;
                        case 6:
                            user.Company = attr1;
                            break;
                        case 7:
                            user.AccessTime = UserIP.ParseDate(attr1);
                            break;
                        case 8:
                            user.ExpireTime = UserIP.ParseDate(attr1);
                            break;
                        case 9:
                            user.Sign = Regex.Unescape(attr1);
                            break;
                        case 10:
                            user.PGPPublic = Regex.Unescape(attr1);
                            break;
                        case 11:
                            user.NumberOfUse = UserIP.ParseInt(attr1);
                            break;
                        case 12:
                            // The comma split drops empty entries, so a value with consecutive or
                            // trailing commas still gives only non-empty addresses.
                            user.IPList = new string[0];
                            user.IPList = attr1.Split(',').Where(x => x != string.Empty).ToArray();
                            break;
                    }
                }
                catch { }
            }
            return user;
        }

        /// <summary>
        /// Sends msgjson as the request body and returns the whole response body. Any failure, such
        /// as a bad URI, a network error or an HTTP error status, returns an empty string instead
        /// of throwing.
        /// </summary>
        private string PostMessage(string msgjson)
        {
            try
            {
                var httpWebRequest = (HttpWebRequest)WebRequest.Create(new Uri(location));
                httpWebRequest.Method = LookupHelper.aj(728610831);
                httpWebRequest.ContentType = LookupHelper.aj(728611058);

                var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream());
                streamWriter.Write(msgjson);
                streamWriter.Close();
                var httpResponse = httpWebRequest.GetResponse();
                var streamReader = new StreamReader(httpResponse.GetResponseStream());
                var ret = streamReader.ReadToEnd();
                streamReader.Close();
                return ret;
            }
            catch
            {

            }
            return string.Empty;
        }

        /// <summary>
        /// Looks up the record for this machine's Sign. If no IP comes back, it registers the
        /// current Windows user and domain with a use count of 10 and reads the record again.
        /// </summary>
        public UserIP Load()
        {
            var user = new UserIP();
            user.Sign = UserIP.GetSign();
            this.Load(ref user);
            // IP stays empty when Load(ref user) got no reply, an empty reply or the aj(728610966)
            // reply. It also stays empty when the reply's Sign differed, because the record was
            // built by the constructor's Clear.
            if (user.IP == string.Empty)
            {
                user.User = Environment.UserName;
                user.Company = Environment.UserDomainName;
                user.Sign = UserIP.GetSign();
                user.NumberOfUse = 10;
                // Save throws when the reply differs from aj(728611024), so a failed registration
                // leaves this method through that exception.
                if (!Save(ref user))
                {
                    user.Clear();
                }
                this.Load(ref user);
            }

            return user;
        }

        /// <summary>
        /// Sends only the listed fields under the aj(728611053) operation. IP_To, PGPPublic and
        /// IPList are not copied from user, so the fresh object's values go out instead.
        /// </summary>
        public bool Save(ref UserIP user)
        {
            var jsonuser = new UserIP
            {
                method = LookupHelper.aj(728611053),
                IP = user.IP,
                Country = user.Country,
                AccessTime = user.AccessTime,
                ExpireTime = user.ExpireTime,
                Version = user.Version,
                User = user.User,
                Company = user.Company,
                Sign = user.Sign,
                NumberOfUse = user.NumberOfUse
            };
            var ret = this.PostMessage(SerializeUserIP(ref jsonuser));
            if (ret != LookupHelper.aj(728611024))
            {
                throw new System.Exception(LookupHelper.aj(728611015));
            }
            return (ret == LookupHelper.aj(728611024));
        }

        /// <summary>
        /// Queries with operation aj(728610979) and updates user in place. A missing or
        /// aj(728610966) reply resets user through Clear. A reply whose Sign differs leaves user
        /// unchanged.
        /// </summary>
        public void Load(ref UserIP user)
        {
            var u = new UserIP
            {
                method = LookupHelper.aj(728610979),
                IP = user.IP,
                Country = user.Country,
                AccessTime = user.AccessTime,
                ExpireTime = user.ExpireTime,
                Version = user.Version,
                User = user.User,
                Company = user.Company,
                Sign = user.Sign,
                NumberOfUse = user.NumberOfUse
            };
            var ret = this.PostMessage(SerializeUserIP(ref u));
            ret = Regex.Unescape(ret);
            ret = ret == LookupHelper.aj(728610966) || string.IsNullOrEmpty(ret) ? null : ret;
            if (ret == null)
            {
                user.Clear();
            }
            else
            {
                try
                {
                    u = DeserializeUserIP(ret);
                    // Accepting a reply only when its Sign equals the caller's stops a record
                    // belonging to another hash from overwriting the caller's fields.
                    if (user.Sign == u.Sign)
                    {
                        user.IP = u.IP;
                        user.Country = u.Country;
                        user.AccessTime = u.AccessTime;
                        user.ExpireTime = u.ExpireTime;
                        user.Version = u.Version;
                        user.User = u.User;
                        user.Company = u.Company;
                        user.Sign = u.Sign;
                        user.NumberOfUse = u.NumberOfUse;
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// Returns true only when the reply equals aj(728611024). A transport failure gives an
        /// empty reply from PostMessage and so returns false.
        /// </summary>
        public bool Delete(ref UserIP user)
        {
            var ju = new UserIP
            {
                method = LookupHelper.aj(728610970),
                IP = user.IP,
                Country = user.Country,
                AccessTime = user.AccessTime,
                ExpireTime = user.ExpireTime,
                Version = user.Version,
                User = user.User,
                Company = user.Company,
                Sign = user.Sign,
                NumberOfUse = user.NumberOfUse
            };
            var ret = this.PostMessage(SerializeUserIP(ref ju));

            return (ret == LookupHelper.aj(728611024));

        }
        /// <summary>
        /// Sends the range as IP = IP_from and IP_To = IP_to, and returns the reply's IPList as a
        /// new list. It returns an empty list when there is no reply or the reply can't be parsed.
        /// </summary>
        public List<string> List(ref UserIP user, string IP_from, string IP_to)
        {
            var ret = string.Empty;
            var ips = new List<string>();
            var u = new UserIP
            {
                method = LookupHelper.aj(728610959),
                IP = IP_from,
                IP_To = IP_to,
                Country = user.Country,
                AccessTime = user.AccessTime,
                ExpireTime = user.ExpireTime,
                Version = user.Version,
                User = user.User,
                Company = user.Company,
                Sign = user.Sign,
                NumberOfUse = user.NumberOfUse
            };
            ret = this.PostMessage(SerializeUserIP(ref u));
            ret = Regex.Unescape(ret);
            ret = (ret == LookupHelper.aj(728610966) || string.IsNullOrEmpty(ret)) ? null : ret;
            if (ret == null)
            {
                return ips;
            }
            else
            {
                try
                {
                    u = DeserializeUserIP(ret);
                    // If the reply has no IPList key, IPList is still null because Clear never
                    // sets it. The foreach then throws, and the catch below returns the empty
                    // list.
                    foreach (var ip in u.IPList)
                    {
                        ips.Add(ip);
                    }
                }
                catch { }
            }
            return ips;
        }
    }

    /// <summary>
    /// Data carrier shared by every ClassLock call. method selects the remote operation, and Sign
    /// identifies the machine and user.
    /// </summary>
    public class UserIP
    {

        public string method;
        public string IP;
        public string IP_To;
        public string Country;
        public DateTime AccessTime;
        public DateTime ExpireTime;
        public string Version;
        public string User;
        public string Company;
        public string Sign;
        public string PGPPublic;
        public int NumberOfUse;
        public string[] IPList;

        /// <summary>
        /// Clear fills every field except IP_To and IPList, which stay null.
        /// </summary>
        public UserIP()
        {
            this.Clear();
        }
        /// <summary>
        /// Skips Clear, so apart from IP every reference field is null, both dates are
        /// DateTime.MinValue and NumberOfUse is 0.
        /// </summary>
        public UserIP(string _IP)
        {
            this.IP = _IP;
        }
        public override string ToString()
        {
            return IP + LookupHelper.aj(728611186) + Company + LookupHelper.aj(728611195) + User + LookupHelper.aj(728611168) + ExpireTime.ToString() + LookupHelper.aj(728611153) + NumberOfUse.ToString();
        }
        /// <summary>
        /// Reads the file version resource of the assembly running this code. Any exception is
        /// rethrown, and because Clear calls this, constructing a UserIP can fail with it.
        /// </summary>
        public static string GetDLLVersion()
        {
            try
            {
                var fvi = System.Diagnostics.FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return fvi.FileVersion;
            }
            catch
            {
                throw;
            }
        }


        /// <summary>
        /// Reads fixed offsets: year at 0 to 3, month at 5 to 6, day at 8 to 9, hour at 11 to 12,
        /// minutes at 14 to 15 and seconds at 17 to 18. The separator characters are never checked.
        /// </summary>
        public static DateTime ParseDate(string str_date)
        {
            try
            {
                int Year = int.Parse(str_date.Substring(0, 4));
                int Month = int.Parse(str_date.Substring(5, 2));
                int Day = int.Parse(str_date.Substring(8, 2));
                int Hour = int.Parse(str_date.Substring(11, 2));
                int minutes = int.Parse(str_date.Substring(14, 2));
                int seconds = int.Parse(str_date.Substring(17, 2));

                return new DateTime(Year, Month, Day, Hour, minutes, seconds);
            }
            catch
            {
                // A short string, non-digits or an out-of-range part all yield DateTime.MinValue,
                // the same value Clear sets.
                return new DateTime();
            }
        }
        /// <summary>
        /// Returns 0 for null, non-numeric or out-of-range text. For example, "12" gives 12 and "x"
        /// gives 0.
        /// </summary>
        public static int ParseInt(string str_number)
        {
            try
            {
                return int.Parse(str_number);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the aj(728611130) property of the first instance of WMI class aj(728611136) as
        /// text. It returns an empty string when there are no instances, the property is null or
        /// WMI is unavailable.
        /// </summary>
        public static string CPU_ID()
        {
            var cpuInfo = string.Empty;
            try
            {
                var managClass = new ManagementClass(LookupHelper.aj(728611136));
                var managCollec = managClass.GetInstances();
                foreach (ManagementObject managObj in managCollec)
                {
                    cpuInfo = managObj.Properties[LookupHelper.aj(728611130)].Value.ToString();

                    break;
                }

            }
            catch
            {

            }
            return cpuInfo;
        }

        /// <summary>
        /// The same user, domain, environment variable and CPU_ID value always give the same hash.
        /// A change in any of them changes Sign, and Load then rejects the stored record.
        /// </summary>
        public static string GetSign()
        {
            var txt = Environment.UserName + LookupHelper.aj(728611186) + Environment.UserDomainName + LookupHelper.aj(728611186) + Environment.GetEnvironmentVariable(LookupHelper.aj(728611112)) + LookupHelper.aj(728611186) + CPU_ID();


            byte[] hashValue = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(txt));
            // BitConverter.ToString writes each byte as two uppercase hex digits separated by
            // hyphens. Every occurrence of aj(728611087) is then removed from that text.
            var ret = BitConverter.ToString(hashValue).Replace(LookupHelper.aj(728611087), string.Empty);
            return ret;
        }

        /// <summary>
        /// Resets the record to its unregistered state. NumberOfUse becomes 1, Version and Sign are
        /// recomputed, and a GetDLLVersion failure propagates from here.
        /// </summary>
        public void Clear()
        {
            this.method = string.Empty;
            this.IP = string.Empty;
            this.Country = string.Empty;
            this.AccessTime = new DateTime();
            this.ExpireTime = new DateTime();
            this.Version = GetDLLVersion();
            this.User = string.Empty;
            this.Company = string.Empty;
            this.PGPPublic = string.Empty;
            this.NumberOfUse = 1;
            this.Sign = UserIP.GetSign();
        }
    }
}

/*
 * Talks to a remote licensing service over HTTP POST with JSON and keeps a per-machine licence
 * record in a UserIP object. ClassLock builds the JSON by hand in Serialize, sends it through
 * SendRequest and reads replies with Deserialize and JSONSplitToList. Each public call (Load,
 * Save, Delete, List) copies the caller's fields into a fresh UserIP whose method field names the
 * server action. Load() checks for an existing record first; if none comes back with an IP, it
 * registers one with Save and checks again. UserIP holds the record and computes the SHA-256
 * machine signature that Load compares against the server's copy.
 */
using System;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Management;

namespace LockManager
{
    public class ClassLock
    {
        /// <summary>
        /// The endpoint is set once in the constructor and read by SendRequest for every call.
        /// </summary>
        private readonly string URL = string.Empty;

        public ClassLock()
        {
            URL = "https://licensing.example:8080/login";
        }

        public override string ToString()
        {
            return URL;
        }

        /// <summary>
        /// Applies JSON string escaping one character at a time, so "a/b" becomes a\/b and a
        /// newline becomes a backslash followed by n. A null input fails the loop test (null &lt; n
        /// is false) and yields an empty string.
        /// </summary>
        public string Escape(string ret)
        {
            string retVal = string.Empty;
            for (int i = 0; i < ret?.Length; ++i)
            {
                var c = ret[i];
                switch (c)
                {
                    case '\"':
                        retVal += "\\\"";
                        break;
                    case '\\':
                        retVal += "\\\\";
                        break;
                    case '\b':
                        retVal += "\\b";
                        break;
                    case '\f':
                        retVal += "\\f";
                        break;
                    case '\n':
                        retVal += "\\n";
                        break;
                    case '\r':
                        retVal += "\\r";
                        break;
                    case '\t':
                        retVal += "\\t";
                        break;
                    case '/':
                        retVal += "\\/";
                        break;
                    default:
                        retVal += c;
                        break;
                }
            }

            return retVal;
        }

        // help function to split json object in string to array list
        public List<string> JSONSplitToList(string json)
        {
            // split json by ',' character 
            List<string> Items = json.Split(',').ToList();

            // replace '&&' to ',' character and merge Items if they contained in ""
            for (int i = 0; i < Items.Count; i++)
            {
                // if value contain simbol '&&' replace to character ','
                if (Items[i].Contains("&&"))
                    Items[i] = Items[i].Replace("&&", ",");

                // if ended not at end of list and not contain ends symbol merge item
                if (((Items[i].Contains("\"")) && (i < Items.Count)))
                {
                    // j keeps the index of the item that holds a quote, while i moves one step
                    // past it before the for loop's own increment runs.
                    int j = i++;
                    while (((i < Items.Count) && (!Items[j].Contains("\""))))
                    {
                        Items[j] += "," + Items[i];
                        Items.RemoveAt(i);
                    }

                    // Both Replace calls strip every double quote from the merged item.
                    Items[j] = Items[j].Replace("\"", "").Replace("\"", "");
                }
            }

            return Items;
        }

        // help function to create JSON format sitring
        internal string Serialize(ref UserIP user)
        {
            // Values are written between quotes without escaping, except Sign and PGPPublic, which
            // go through Escape. VersionData is an unquoted number, and dates use the same
            // yyyy-MM-dd-HH:mm:ss layout that ParseDate reads back.
            List<string> data = new List<string>();
            data.Add("\"method\":\"" + user.method + "\"");
            data.Add("\"IP\":\"" + user.IP + "\"");
            data.Add("\"IP_To\":\"" + user.IP_To + "\"");
            data.Add("\"Country\":\"" + user.Country + "\"");
            data.Add("\"AccessTime\":\"" + user.AccessTime.ToString("yyyy-MM-dd-HH:mm:ss") + "\"");
            data.Add("\"ExpireTime\":\"" + user.ExpireTime.ToString("yyyy-MM-dd-HH:mm:ss") + "\"");
            data.Add("\"Version\":\"" + user.Version + "\"");
            data.Add("\"User\":\"" + user.User + "\"");
            data.Add("\"Company\":\"" + user.Company + "\"");
            data.Add("\"VersionData\":" + 1000UL.ToString());
            data.Add("\"Sign\":\"" + Escape(user.Sign) + "\"");
            data.Add("\"PGPPublic\":\"" + Escape(user.PGPPublic) + "\"");
            data.Add("\"NumberOfUse\":\"" + user.NumberOfUse.ToString() + "\"");
            string ret = "{" + String.Join(",", data.ToArray()) + "}";
            return ret;
        }

        // help function to create UserIP from JSON format string
        internal UserIP Deserialize(string json_string)
        {
            UserIP ret = new UserIP();

            // if length is > 4 and wariable contains envelone delete if
            if (json_string.Length > 4)
                json_string = json_string.Trim().Substring(2, json_string.Length - 4);

            foreach (string data in JSONSplitToList(json_string))
            {
                try
                {
                    // Splitting on ':' also breaks values that contain colons, such as times. The
                    // name is the first piece and the value is the rest joined back with ':', so
                    // "AccessTime":"...-12:30:45" keeps its full time.
                    var pos = data.Replace("\"", "").Split(':');
                    string param_name = pos[0];
                    string param_value = String.Join(":", pos.ToList().Skip(1).ToArray());

                    // set parameter value
                    switch (param_name)
                    {
                        case "method": ret.method = param_value; break;
                        case "IP": ret.IP = param_value; break;
                        case "IP_To": ret.IP_To = param_value; break;
                        // Country, Sign and PGPPublic go through Regex.Unescape to undo backslash
                        // escapes; the other strings are stored as they arrive.
                        case "Country": ret.Country = Regex.Unescape(param_value); break;
                        case "Version": ret.Version = param_value; break;
                        case "User": ret.User = param_value; break;
                        case "Company": ret.Company = param_value; break;
                        case "AccessTime": ret.AccessTime = UserIP.ParseDate(param_value); break;
                        case "ExpireTime": ret.ExpireTime = UserIP.ParseDate(param_value); break;
                        case "Sign": ret.Sign = Regex.Unescape(param_value); break;
                        case "PGPPublic": ret.PGPPublic = Regex.Unescape(param_value); break;
                        case "NumberOfUse": ret.NumberOfUse = UserIP.ParseInt(param_value); break;
                        // IPList is only ever set here. A record without it keeps the field null,
                        // which List relies on its catch to absorb.
                        case "IPList": ret.IPList = param_value.Split(',').Where(ip => !string.IsNullOrEmpty(ip)).ToArray(); break;
                    }
                }
                catch
                {
                    // ignore item
                }
            }

            return ret;
        }

        // helper function to send request
        private string SendRequest(string request_data)
        {
            try
            {
                // Any failure while connecting, writing or reading is caught below and becomes an
                // empty string, which Load and List treat as "no record".
                WebRequest req = WebRequest.Create(new Uri(URL));
                req.Method = "POST";
                req.ContentType = "application/json";

                var streamWriter = new StreamWriter(req.GetRequestStream());
                streamWriter.Write(request_data);
                streamWriter.Close();

                WebResponse resp = req.GetResponse();

                var streamReader = new StreamReader(resp.GetResponseStream());
                string ret = streamReader.ReadToEnd();
                streamReader.Close();

                return ret;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Starts from a fresh record that carries this machine's signature and asks the server for
        /// it. An empty IP after the check means no matching record, so the method fills in the
        /// account name and domain, registers, and reloads to pick up the fields the server
        /// assigned.
        /// </summary>
        public UserIP Load()
        {
            UserIP user = new UserIP();
            user.Sign = UserIP.GetSign();
            Load(ref user);

            // check user info if not found register user 
            if (user.IP == string.Empty)
            {
                // copy register information
                user.User = Environment.UserName;
                user.Company = Environment.UserDomainName;
                user.Sign = UserIP.GetSign();
                user.NumberOfUse = 1;

                // register
                if (!Save(ref user))
                    user.Clear();

                // reload information
                Load(ref user);
            }

            return user;
        }

        /// <summary>
        /// Sends a "register" request built from the caller's fields; IP_To, PGPPublic and IPList
        /// are left at their defaults in the copy.
        /// </summary>
        public bool Save(ref UserIP user)
        {
            UserIP user_from_json = new UserIP
            {
                method = "register",
                IP = user.IP,
                Country = user.Country,
                AccessTime = user.AccessTime,
                ExpireTime = user.ExpireTime,
                Version = user.Version,
                User = user.User,
                Company = user.Company,
                Sign = user.Sign,
                NumberOfUse = user.NumberOfUse,
            };

            string ret = SendRequest(Serialize(ref user_from_json));

            // Only the exact body "OK" counts as success; an empty reply from a failed request
            // also lands here.
            if (ret != "OK")
                throw new Exception("Internal Error!");
            
            return ret == "OK";
        }

        /// <summary>
        /// Sends a "check" request and copies the reply into user. The reply is unescaped as a
        /// whole before parsing, and "[]" or an empty body resets user through Clear, leaving IP
        /// empty.
        /// </summary>
        public void Load(ref UserIP user)
        {
            UserIP user_from_json = new UserIP
            {
                method = "check",
                IP = user.IP,
                Country = user.Country,
                AccessTime = user.AccessTime,
                ExpireTime = user.ExpireTime,
                Version = user.Version,
                User = user.User,
                Company = user.Company,
                Sign = user.Sign,
                NumberOfUse = user.NumberOfUse,
            };
            string response = SendRequest(Serialize(ref user_from_json));
            response = Regex.Unescape(response);

            if (response == "[]" || string.IsNullOrEmpty(response))
            {
                user.Clear();
                return;
            }

            try
            {
                user_from_json = Deserialize(response);

                // correct sign check
                if (user.Sign == user_from_json.Sign)
                {
                    // copy date from user_from_json if UserIP to user
                    user.IP = user_from_json.IP;
                    user.Country = user_from_json.Country;
                    user.AccessTime = user_from_json.AccessTime;
                    user.ExpireTime = user_from_json.ExpireTime;
                    user.Version = user_from_json.Version;
                    user.User = user_from_json.User;
                    user.Company = user_from_json.Company;
                    user.Sign = user_from_json.Sign;
                    user.NumberOfUse = user_from_json.NumberOfUse;
                }
            }
            catch
            {
                return;
            }

            return;
        }

        /// <summary>
        /// Sends a "delete" request; true only when the server replies exactly "OK", false on any
        /// other reply or a failed request.
        /// </summary>
        public bool Delete(ref UserIP user)
        {
            UserIP user_from_json = new UserIP
            {
                method = "delete",
                IP = user.IP,
                Country = user.Country,
                AccessTime = user.AccessTime,
                ExpireTime = user.ExpireTime,
                Version = user.Version,
                User = user.User,
                Company = user.Company,
                Sign = user.Sign,
                NumberOfUse = user.NumberOfUse,
            };
            string ret = SendRequest(Serialize(ref user_from_json));

            return ret == "OK";
        }


        // get white list of users IP's
        public List<string> List(ref UserIP user, string IP_from, string IP_to)
        {
            List<string> retVal = new List<string>();

            UserIP user_from_json = new UserIP
            {
                method = "list",
                IP = IP_from,
                IP_To = IP_to,
                Country = user.Country,
                AccessTime = user.AccessTime,
                ExpireTime = user.ExpireTime,
                Version = user.Version,
                User = user.User,
                Company = user.Company,
                Sign = user.Sign,
                NumberOfUse = user.NumberOfUse,
            };

            string response = SendRequest(Serialize(ref user_from_json));
            response = Regex.Unescape(response);

            // An empty reply, "[]", or a reply that cannot be read all yield an empty list rather
            // than an error.
            if (response == "[]" || string.IsNullOrEmpty(response))
                return retVal;

            try
            {
                user_from_json = Deserialize(response);
                foreach (string IP in user_from_json.IPList)
                    retVal.Add(IP);
            }
            catch
            {
                // not do nothing
            }

            return retVal;
        }
    }

    /// <summary>
    /// Plain data record sent to and read from the licensing server; method selects the server
    /// action, Sign identifies the machine, and IPList is filled only from list replies.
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


        // default constructor
        public UserIP()
        {
            // Clear reads the file version of the executing assembly and rethrows if it fails, so
            // constructing a UserIP can throw.
            Clear();
        }

        // constructor with string IP
        public UserIP(string _IP)
        {
            // Only IP is set here; Clear is not called, so strings stay null, Version and Sign
            // stay unset, and NumberOfUse is 0.
            IP = _IP;
        }

        public static string GetDLLVersion()
        {
            // get file version
            try
            {
                FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
                return versionInfo.FileVersion;
            }
            catch
            {
                // throw exception if cannot get version is probably you use external library DLL loader
                throw;
            }
        }

        public override string ToString()
        {
            // Produces IP|Company\User:ExpireTime@NumberOfUse, with the expiry in the current
            // culture's default DateTime format.
            string retVal = IP + '|' + Company + '\\' + User + ':' + ExpireTime.ToString() + '@' + NumberOfUse.ToString();
            return retVal;

        }


        // help function to convert dateformat
        public static DateTime ParseDate(string str_date)
        {
            // Reads fixed positions: year at 0–3, month at 5–6, day at 8–9, hour at 11–12, minute
            // at 14–15, second at 17–18. Any short, non-numeric or out-of-range input returns the
            // default DateTime.
            DateTime retDate;
            try
            {
                var year = int.Parse(str_date.Substring(0, 4));
                var month = int.Parse(str_date.Substring(5, 2));
                var day = int.Parse(str_date.Substring(8, 2));
                var hour = int.Parse(str_date.Substring(11, 2));
                var minute = int.Parse(str_date.Substring(14, 2));
                var second = int.Parse(str_date.Substring(17, 2));
                retDate = new DateTime(year, month, day, hour, minute, second);
            }
            catch
            {
                retDate = new DateTime();
            }

            return retDate;
        }

        // help function to convert Integer to int
        public static int ParseInt(string str_number)
        {
            int retVal;

            try
            {
                // Any input int.Parse rejects, including null, empty or overflowing text, gives 0.
                retVal = int.Parse(str_number);
            }
            catch
            {
                retVal = 0;
            }

            return retVal;
        }

        // get CPU identifier
        public static string CPU_ID()
        {
            string ret = string.Empty;
            try
            {
                // We can only get information about the first CPU
                ManagementClass mc = new ManagementClass("Win32_Processor");
                // Reads the Name property of the first Win32_Processor instance through WMI. Any
                // failure, such as WMI being unavailable, leaves the result empty.
                foreach (ManagementObject mo in mc.GetInstances())
                {
                    ret = mo.Properties["Name"].Value.ToString();
                    break; // get only first processor data
                }
            }
            catch
            {
                // not do nothing
            }
            return ret;
        }


        // help function to create hash of username, domain, profile path, cpu name
        public static string GetSign()
        {
            // Joins user name, domain, profile path and CPU name with '|', hashes the UTF-8 bytes
            // with SHA-256, and writes the 32 bytes as 64 uppercase hex characters with the dashes
            // removed.
            string sign = Environment.UserName + '|' + Environment.UserDomainName + '|'
                            + Environment.GetEnvironmentVariable("USERPROFILE") + '|' + CPU_ID();
            SHA256 sha = SHA256.Create();
            byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(sign));
            string retVal = BitConverter.ToString(hash).Replace("-", string.Empty);
            return retVal;
        }

        /// <summary>
        /// Resets the record to its unregistered state. NumberOfUse returns to 1, and Version and
        /// Sign are recomputed. IP_To and IPList are left as they are.
        /// </summary>
        public void Clear()
        {
            method = string.Empty;
            IP = string.Empty;
            Country = string.Empty;
            AccessTime = new DateTime();
            ExpireTime = new DateTime();
            Version = GetDLLVersion();
            User = string.Empty;
            Company = string.Empty;
            PGPPublic = string.Empty;
            NumberOfUse = 1;
            Sign = GetSign();
        }
    }
}

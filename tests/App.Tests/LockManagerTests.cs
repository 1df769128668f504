/*
 * Tests ClassLock and UserIP: licence requests against a server that cannot answer, the serialize,
 * escape and split helpers, and UserIP's parsers and signature. Request tests use
 * LockWithoutServer, so each request fails at connection and the asserts show what the code does
 * on that failure.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using LockManager;
using Xunit;

namespace App.Tests
{
    public class LockManagerTests
    {
        // A ClassLock whose licence server is a loopback port that nothing listens on,
        // so that no test reaches the server that the code names.
        private static ClassLock LockWithoutServer()
        {
            // Port 0 makes the system pick a free port, and stopping the listener at once leaves
            // that port known but unanswered, so a connection attempt is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            var lk = new ClassLock();
            // Reflection on the non-public instance field named URL: if the field is renamed,
            // GetField gives null and every test using this helper fails here.
            typeof(ClassLock).GetField("URL", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(lk, "http://127.0.0.1:" + port + "/login");
            return lk;
        }

        [Fact]
        public void Load_WithoutServer_RefusesLicence()
        {
            // A failed connection comes out of Load() as a plain Exception with the message
            // "Internal Error!".
            var ex = Assert.Throws<Exception>(() => LockWithoutServer().Load());
            Assert.Equal("Internal Error!", ex.Message);
        }

        [Fact]
        public void Requests_WithoutServer_GrantNothing()
        {
            var lk = LockWithoutServer();
            var user = new UserIP { IP = "10.0.0.1", ExpireTime = new DateTime(2099, 1, 1), NumberOfUse = 5 };

            // The ref overload rewrites the user it is handed: after the failed request, IP is
            // empty and ExpireTime is the DateTime default, whatever they held before.
            lk.Load(ref user);

            Assert.Equal(string.Empty, user.IP);
            Assert.Equal(new DateTime(), user.ExpireTime);
            Assert.False(lk.Delete(ref user));
            Assert.Empty(lk.List(ref user, "10.0.0.0", "10.0.0.255"));
        }

        [Fact]
        public void SerializeThenDeserialize_KeepsUserFields()
        {
            var lk = new ClassLock();
            var user = new UserIP
            {
                method = "check",
                IP = "10.0.0.1",
                Country = "CZ",
                AccessTime = new DateTime(2026, 12, 18, 13, 45, 10),
                ExpireTime = new DateTime(2027, 6, 30, 23, 59, 58),
                Version = "1.2.3.4",
                User = "novak",
                Company = "firma",
                Sign = "ABCDEF0123",
                NumberOfUse = 7,
            };

            UserIP back = lk.Deserialize(lk.Serialize(ref user));

            Assert.Equal("check", back.method);
            Assert.Equal("10.0.0.1", back.IP);
            Assert.Equal("CZ", back.Country);
            Assert.Equal(user.AccessTime, back.AccessTime);
            Assert.Equal(user.ExpireTime, back.ExpireTime);
            Assert.Equal("1.2.3.4", back.Version);
            Assert.Equal("novak", back.User);
            Assert.Equal("firma", back.Company);
            Assert.Equal("ABCDEF0123", back.Sign);
            Assert.Equal(7, back.NumberOfUse);
        }

        [Theory]
        [InlineData("abc", "abc")]
        [InlineData("a\"b\\c/d", "a\\\"b\\\\c\\/d")]
        [InlineData("\b\f\n\r\t", "\\b\\f\\n\\r\\t")]
        [InlineData(null, "")]
        public void Escape_EscapesJsonControlCharacters(string input, string expected)
        {
            // Quote, backslash and slash each get a backslash, the five control characters become
            // their short escapes, and null gives an empty string.
            Assert.Equal(expected, new ClassLock().Escape(input));
        }

        [Fact]
        public void JSONSplitToList_SplitsOnCommasAndRestoresEscapedCommas()
        {
            List<string> items = new ClassLock().JSONSplitToList("b:x&&y,\"a\":\"1\",c:3");

            // Commas split items, quotes are dropped, and "&&" inside an item turns back into a
            // comma, so "b:x&&y" yields "b:x,y".
            Assert.Equal(new[] { "b:x,y", "a:1", "c:3" }, items);
        }

        [Theory]
        [InlineData("2026-12-18-13:45:10", 2026, 12, 18, 13, 45, 10)]
        [InlineData("2026-13-18-13:45:10", 1, 1, 1, 0, 0, 0)]
        [InlineData("2026-12", 1, 1, 1, 0, 0, 0)]
        public void ParseDate_ReadsFixedPositionsOrGivesDefault(string text, int y, int mo, int d, int h, int mi, int s)
        {
            // An impossible month or a too-short string gives DateTime's default, 0001-01-01
            // 00:00:00, instead of throwing.
            Assert.Equal(new DateTime(y, mo, d, h, mi, s), UserIP.ParseDate(text));
        }

        [Theory]
        [InlineData("42", 42)]
        [InlineData("-3", -3)]
        [InlineData("x1", 0)]
        [InlineData("", 0)]
        public void ParseInt_ReadsNumberOrGivesZero(string text, int expected)
        {
            Assert.Equal(expected, UserIP.ParseInt(text));
        }

        [Fact]
        public void GetSign_IsStableSha256Hex()
        {
            string sign = UserIP.GetSign();

            // Sixty-four uppercase hex digits is the length of a 256-bit digest, and a second call
            // must give the same text.
            Assert.Matches("^[0-9A-F]{64}$", sign);
            Assert.Equal(sign, UserIP.GetSign());
        }
    }
}

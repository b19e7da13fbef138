/*
 * xUnit tests for the cookie extension methods on wrapped HttpResponse and HttpRequest objects.
 * The cases cover a set-then-get round trip, when Expires is set, null for a missing cookie or
 * entry, and delete. xUnit makes a new instance for each test, so every test starts with an empty
 * response.
 */
using System;
using System.IO;
using System.Web;
using PribeTix.Web.Net40.Extension;
using Xunit;

namespace Tests
{
    public class CookieExTests
    {
        private readonly HttpResponse response = new HttpResponse(new StringWriter());

        /// <summary>
        /// Wraps the request in an HttpRequestWrapper because the read extension is called on
        /// HttpRequestBase; a null cookie gives a request with no cookies.
        /// </summary>
        private HttpRequestBase RequestWith(HttpCookie cookie)
        {
            var request = new HttpRequest("", "http://localhost/", "");
            if (cookie != null)
            {
                request.Cookies.Add(cookie);
            }
            return new HttpRequestWrapper(request);
        }

        [Fact]
        public void SetThenGetGivesTheValueBackWhileTheCookieHoldsNoPlainText()
        {
            // The ampersand, equals sign and non-ASCII text would break cookie value syntax if
            // they were stored as plain text.
            new HttpResponseWrapper(response).AESCookie_Set("user", "name", "Ann & Bob = 张三");
            var cookie = response.Cookies["user"];
            Assert.DoesNotContain("张三", cookie.Value);
            // Sixteen ASCII characters give 16 UTF-8 bytes, the IV size that Aes takes.
            Assert.Equal(16, cookie.Values["vi"].Length);
            Assert.Equal("Ann & Bob = 张三", RequestWith(cookie).AESCookie_Get("user", "name"));
        }

        [Fact]
        public void ExpiryIsSetOnlyForAPositiveDayCount()
        {
            var wrapper = new HttpResponseWrapper(response);
            wrapper.AESCookie_Set("none", "k", "v");
            wrapper.AESCookie_Set("zero", "k", "v", 0);
            wrapper.AESCookie_Set("three", "k", "v", 3);
            Assert.Equal(DateTime.MinValue, response.Cookies["none"].Expires);
            Assert.Equal(DateTime.MinValue, response.Cookies["zero"].Expires);
            // The one-minute lower bound leaves time between setting the cookie and this check;
            // the upper bound holds because Expires is computed earlier.
            Assert.InRange(response.Cookies["three"].Expires, DateTime.Now.AddDays(3).AddMinutes(-1), DateTime.Now.AddDays(3));
        }

        [Fact]
        public void GetOfAnAbsentCookieOrEntryIsNull()
        {
            Assert.Null(RequestWith(null).AESCookie_Get("user", "name"));
            // This cookie has a vi entry but no name entry, and the next one has the reverse; both
            // must give null rather than throw.
            Assert.Null(RequestWith(new HttpCookie("user", "vi=ABCDEFGHIJKLMNOP")).AESCookie_Get("user", "name"));
            Assert.Null(RequestWith(new HttpCookie("user", "name=AAAA")).AESCookie_Get("user", "name"));
        }

        [Fact]
        public void DeleteSendsTheCookieAlreadyExpired()
        {
            new HttpResponseWrapper(response).Cookie_Delete("user");
            Assert.True(response.Cookies["user"].Expires < DateTime.Now);
        }
    }
}

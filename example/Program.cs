/*
 * Runs the cookie and key-value helpers once and prints each result. It first writes a cookie to
 * one response and copies it into a new request to read it back. It then deletes the cookie
 * through a separate response. Last, it runs KeyValueHelper calls in an order that depends on what
 * each earlier call leaves in the store.
 */
using System;
using System.IO;
using System.Web;
using PribeTix.Api.Client;
using PribeTix.Api.Model;
using PribeTix.Web.Net40.Extension;

namespace Example
{
    public static class Program
    {
        public static void Main()
        {
            var response = new HttpResponse(new StringWriter());
            // The 7 is a day count, so Expires is set to about a week from now; a count of zero or
            // less leaves Expires unset.
            new HttpResponseWrapper(response).AESCookie_Set("user", "name", "Ann Lee", 7);
            var cookie = response.Cookies["user"];
            Console.WriteLine("cookie set: " + cookie.Value + ", expires " + cookie.Expires);
            // Adding the set cookie to a fresh request plays the part of a browser sending it
            // back, which AESCookie_Get needs in order to find it.
            var request = new HttpRequest("", "http://localhost/", "");
            request.Cookies.Add(cookie);
            Console.WriteLine("cookie read: " + new HttpRequestWrapper(request).AESCookie_Get("user", "name"));
            // A second response keeps the deleted cookie apart from the one set above, so its
            // Expires shows only what Cookie_Delete wrote.
            var deleted = new HttpResponse(new StringWriter());
            new HttpResponseWrapper(deleted).Cookie_Delete("user");
            Console.WriteLine("cookie deleted, expires " + deleted.Cookies["user"].Expires);

            var helper = new KeyValueHelper();
            Console.WriteLine("add city: " + helper.Add(new KeyValue { Key = "city", Value = "Oslo" }));
            // The ports value is stored as JSON text, so Value<int[]> below can turn it into
            // 80,443.
            Console.WriteLine("add ports: " + helper.Add(new KeyValue { Key = "ports", Value = "[80,443]" }));
            foreach (var entry in helper.List())
            {
                Console.WriteLine("list: " + entry.Key + " = " + entry.Value);
            }
            // Exist("town") is false here only because it runs before AddOrUpdate adds town.
            Console.WriteLine("get city: " + helper.Get("city").Value + ", exist town: " + helper.Exist("town"));
            Console.WriteLine("value city: " + helper.Value("city") + ", ports as int[]: " + string.Join(",", helper.Value<int[]>("ports")));
            Console.WriteLine("update city: " + helper.Update(new KeyValue { Key = "city", Value = "Bergen" }));
            Console.WriteLine("add or update town: " + helper.AddOrUpdate(new KeyValue { Key = "town", Value = "Molde" }));
            // Only city is deleted, so ports and town remain; a second run against the same store
            // prints False for add ports.
            Console.WriteLine("delete city: " + helper.Delete("city") + ", exist city: " + helper.Exist("city"));
        }
    }
}

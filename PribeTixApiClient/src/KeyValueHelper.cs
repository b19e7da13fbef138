/*
 * Calls a remote key-value store over HTTP at the addresses in Config. Reads send GET requests
 * with the key in a query string built by Url, and writes send POSTs with a form-style body built
 * by PostData. Each method that sends a request catches every exception and reports failure as
 * null or false, so callers cannot tell a failed call from a missing key or a false reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PribeTix.Api.Model;
using PribeTix.Extension;
using PribeTix.Helper;
using System.Web;
using PribeTix.Extension.Net40;
using PribeTix.Helper.Net40;

namespace PribeTix.Api.Client
{
    public class KeyValueHelper
    {
        /// <summary>
        /// Returns null, not an empty list, when the request or the deserialization throws.
        /// </summary>
        public List<KeyValue> List()
        {
            List<KeyValue> list = null;
            try
            {
                var http = new HttpHelper();
                var res = http.Get(Config.List);
                list = JsonHelper.Deserialize<List<KeyValue>>(res);
            }
            catch (Exception ex)
            {

            }
            return list;
        }

        public KeyValue Get(string key)
        {
            KeyValue m = null;
            try
            {
                var url = Url(Config.Get, new KeyValuePair<string, string>("key", key));
                var http = new HttpHelper();
                var res = http.Get(url);
                m = JsonHelper.Deserialize<KeyValue>(res);
            }
            catch (Exception ex)
            {

            }
            return m;
        }

        /// <summary>
        /// Returns false both when the service replies false and when the call throws.
        /// </summary>
        public bool Exist(string key)
        {
            var r = false;
            try
            {
                var url = Url(Config.Exist, new KeyValuePair<string, string>("key", key));
                var http = new HttpHelper();
                var res = http.Get(url);
                r = res.To<bool>();
            }
            catch (Exception ex)
            {

            }
            return r;
        }

        /// <summary>
        /// Builds on Get, so a missing key, a failed request and a stored null value all give null.
        /// </summary>
        public string Value(string key)
        {
            var m = Get(key);
            if (m != null)
            {
                return m.Value;
            }
            return null;
        }

        /// <summary>
        /// Parses the stored string as JSON into T. A null or blank value gives default(T), for
        /// example 0 for int. Errors from JsonHelper.Deserialize here reach the caller.
        /// </summary>
        public T Value<T>(string key)
        {
            var json = Value(key);
            if (string.IsNullOrWhiteSpace(json)) {
                return default(T);
            }
            return JsonHelper.Deserialize<T>(json);
        }

        /// <summary>
        /// Sends the key and value as a form body. A null data argument throws inside the try, so
        /// the method returns false.
        /// </summary>
        public bool Add(KeyValue data)
        {
            try
            {
                var post = PostData(new KeyValuePair<string, string>("key", data.Key),new KeyValuePair<string,string>("value",data.Value));
                var http = new HttpHelper();
                var res = http.Post(Config.Add, post);
                return res.To<bool>();
            }
            catch
            {

            }
            return false;
        }
        public bool Update(KeyValue data)
        {
            try
            {
                var post = PostData(new KeyValuePair<string, string>("key", data.Key), new KeyValuePair<string, string>("value", data.Value));
                var http = new HttpHelper();
                var res = http.Post(Config.Update, post);
                return res.To<bool>();
            }
            catch
            {

            }
            return false;
        }

        public bool AddOrUpdate(KeyValue data)
        {
            try
            {
                var post = PostData(new KeyValuePair<string, string>("key", data.Key), new KeyValuePair<string, string>("value", data.Value));
                var http = new HttpHelper();
                var res = http.Post(Config.AddOrUpdate, post);
                return res.To<bool>();
            }
            catch
            {

            }
            return false;
        }

        public bool Delete(string key)
        {
            try
            {
                var post = PostData(new KeyValuePair<string, string>("key", key));
                var http = new HttpHelper();
                var res = http.Post(Config.Delete, post);
                return res.To<bool>();
            }
            catch
            {

            }
            return false;
        }

        /// <summary>
        /// Appends the pairs as a query string, using '&amp;' instead of '?' when the url already
        /// has a query. Only values are URL-encoded, and keys go in as given. For example, the pair
        /// key = "a b" on a url without '?' ends in "?key=a+b".
        /// </summary>
        private string Url(string url, params KeyValuePair<string, string>[] par)
        {
            if (par == null || par.Length <= 0)
            {
                return url;
            }
            var p = "";
            foreach (var pa in par)
            {
                p += "&{0}={1}".ToFromat(pa.Key, HttpUtility.UrlEncode(pa.Value));
            }
            p = p.TrimStart('&');
            url += url.Contains('?') ? "&" : "?";
            url += p;
            return url;
        }

        /// <summary>
        /// Uses the same encoding as Url but without a base address. For example, key "k" and value
        /// "1 2" give "key=k&amp;value=1+2", and an empty argument list gives an empty string.
        /// </summary>
        private string PostData(params KeyValuePair<string, string>[] par)
        {
            var p = "";
            foreach (var pa in par)
            {
                p += "&{0}={1}".ToFromat(pa.Key, HttpUtility.UrlEncode( pa.Value ));
            }
            p = p.TrimStart('&');
            return p;
        }
    }
}

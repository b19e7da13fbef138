using PribeTix.Helper.Net40;
using System;
using System.Web;
using System.Web.Configuration;

namespace PribeTix.Web.Net40.Extension
{
    public static class CookieEx
    {
        /// <summary>
        /// Read once, when the class is first used, and passed as the password to every encrypt and
        /// decrypt call.
        /// </summary>
        private static readonly string AES_Password = WebConfigurationManager.AppSettings["AES_Password"];
        /// <summary>
        /// Used as the sub-key name under which the IV is stored inside the cookie, alongside the
        /// caller's key.
        /// </summary>
        private static readonly string AES_VI_KEY = WebConfigurationManager.AppSettings["AES_VI_KEY"];

        /// <summary>
        /// 加密cookie的值
        /// </summary>
        /// <param name="response"></param>
        /// <param name="name"></param>
        /// <param name="key"></param>
        /// <param name="val"></param>
        /// <param name="expiresDay"></param>
        public static void AESCookie_Set(this HttpResponseBase response, string name, string key, string val, int? expiresDay = null)
        {
            var cookie = new HttpCookie(name);
            // Each call gets a new IV, so setting the same value twice can produce different
            // ciphertext.
            var vi = AESEncrypt.GetIv(16);
            var val_Cypher = AESEncrypt.Encrypt(val, AES_Password, vi);
            cookie.Values.Add(key, val_Cypher);
            // The IV travels in the same cookie because AESCookie_Get needs it to decrypt.
            cookie.Values.Add(AES_VI_KEY, vi);
            // A null or non-positive expiresDay leaves Expires unset, giving a session cookie;
            // expiresDay 7 expires seven days from now.
            if (expiresDay.HasValue && ((expiresDay ?? 0) > 0))
            {
                cookie.Expires = DateTime.Now.AddDays(expiresDay.Value);
            }
            response.AppendCookie(cookie);
        }
        /// <summary>
        /// 解密cookie的值
        /// </summary>
        /// <param name="request"></param>
        /// <param name="name"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string AESCookie_Get(this HttpRequestBase request, string name, string key)
        {
            // The cookie must carry both sub-keys; otherwise null is returned instead of
            // decrypting.
            if (request.Cookies[name]?.Values[key] != null && request.Cookies[name].Values[AES_VI_KEY] != null)
            {
                var val_Cypher = request.Cookies[name].Values[key];
                var vi = request.Cookies[name].Values[AES_VI_KEY];
                return AESEncrypt.Decrypt(val_Cypher, AES_Password, vi);
            }
            return null;
        }
        public static void Cookie_Delete(this HttpResponseBase response, string name)
        {
            HttpCookie cookie = new HttpCookie(name);
            // A past expiry date makes the browser drop the cookie with this name.
            cookie.Expires = DateTime.Now.AddDays(-1);
            response.AppendCookie(cookie);
        }
    }
}

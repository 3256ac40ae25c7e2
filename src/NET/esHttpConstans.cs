/*
 * Groups shared HTTP helpers: a serializable key/value pair that the Unity inspector can edit,
 * error and method enums, and string builders for requests. makeParams turns a list of pairs into
 * a URL-encoded query string, and makeUrl attaches a query to a base URL. makeErrorMessage
 * prefixes a message with its error name in brackets.
 */
using System;
using System.Text;
using System.Collections.Generic;

using UnityEngine;

namespace dorneRen.NET
{
    public class esHttpConstans
    {
        public const string KEY_ERROR_MSG = "msg";

        [Serializable]
        public class esHttpParam
        {
            [SerializeField]
            private string _key;
            [SerializeField]
            private string _data;

            public string key { get { return _key; } set { _key = value; } }
            public string data { get { return _data; } set { _data = value; } }
        }

        public enum eHttpError
        {
            NONE = 0,
            SUCCESS,
            FAIL,
            TIME_OUT,
            INVALID,
        }

        public static string makeErrorMessage(eHttpError error, string message)
        {
            string typeName = "";

            // A value outside the enum leaves the prefix empty, so only the message is returned.
            switch (error)
            {
                case eHttpError.NONE: typeName = "[NONE]"; break;
                case eHttpError.SUCCESS: typeName = "[SUCCESS]"; break;
                case eHttpError.FAIL: typeName = "[FAIL]"; break;
                case eHttpError.TIME_OUT: typeName = "[TIME_OUT]"; break;
                case eHttpError.INVALID: typeName = "[INVALID]"; break;
            }

            // No separator is added, e.g. TIME_OUT with "no reply" gives "[TIME_OUT]no reply".
            return typeName + message;
        }

        public static string makeParams(List<esHttpParam> parameters)
        {
            if (parameters == null || parameters.Count <= 0)
                return "";

            StringBuilder sb = new StringBuilder();

            foreach (esHttpParam param in parameters)
            {
                // A pair with a null or empty key or value is dropped entirely instead of being
                // sent as "key=".
                if (string.IsNullOrEmpty(param.key) || string.IsNullOrEmpty(param.data))
                    continue;

                if (sb.Length > 0)
                    sb.Append("&");

                // Both sides are escaped, e.g. key "q" with data "a&b c" becomes q=a%26b%20c, and
                // pairs are joined with &.
                sb.Append(Uri.EscapeDataString(param.key));
                sb.Append("=");
                sb.Append(Uri.EscapeDataString(param.data));
            }

            return sb.ToString();
        }

        public static string makeUrl(string url, List<esHttpParam> parameters)
        {
            string pa = makeParams(parameters);

            // An empty result, including a list whose pairs were all skipped, returns the URL with
            // no trailing ?.
            if (string.IsNullOrEmpty(pa))
                return url;

            return string.Format("{0}?{1}", url, pa);
        }

        public static string makeUrl(string url, string parameters)
        {
            // Unlike the list overload, this one appends the string exactly as given, with no
            // escaping.
            if (string.IsNullOrEmpty(parameters))
                return url;

            return string.Format("{0}?{1}", url, parameters);
        }

        public enum eMethod
        {
            GET = 0,
            POST,
        }

        public static string methodString(eMethod method)
        {
            if (method == eMethod.POST)
                return "POST";

            // Any value other than POST, including an out-of-range one, yields "GET".
            return "GET";
        }
    }

}

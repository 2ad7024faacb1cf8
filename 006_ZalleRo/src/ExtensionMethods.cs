/*
 * Small helpers used across the program: emptiness tests on strings, reading and logging the body
 * of a failed web response, and deep copies through JSON.
 */
using System;
using System.Net;

namespace ZalleRo
{
    public static class ExtensionMethods
    {
        public static bool NonEmpty(this string str)
        {
            return !String.IsNullOrEmpty(str);
        }
        public static bool Empty(this string str)
        {
            return String.IsNullOrEmpty(str);
        }
        /// <summary>
        /// Returns the "error" field of a JSON error body, or the raw body when that field is null.
        /// A body that is not a JSON object (HTML, plain text, empty) is returned as it is.
        /// </summary>
        public static string ServerMessage(this WebException exc)
        {
            // The response and its stream are disposed on return. A WebException without a
            // response, such as a connection failure, yields the fixed text below.
            using (var response = exc.Response)
            {
                if (response != null)
                {
                    using (var stream = response.GetResponseStream())
                    {
                        using (var reader = new System.IO.StreamReader(stream))
                        {
                            string res = reader.ReadToEnd();
                            
                            try
                            {
                                dynamic parsed = Newtonsoft.Json.JsonConvert.DeserializeObject(res);
                                return parsed["error"] ?? res;
                            }
                            catch (Exception)
                            {
                                return res;
                            }
                        }
                    }
                }
                return "got null server response";
            }
        }
        /// <summary>
        /// Logs the message, stack and server text at error level, and returns the server text so
        /// callers can show it.
        /// </summary>
        public static string Log(this WebException exc)
        {
            var msg = exc.Message;
            var servermsg = exc.ServerMessage();
            ZalleRoAPI.s_logger.Error(" WebException occurred. message = " + msg + ", stack = " + exc.StackTrace + ", server message = " + servermsg);
            return servermsg;
        }
        /// <summary>
        /// Makes a deep copy by a Json.NET round trip, so only members the serializer writes are
        /// copied. Replace makes deserialization overwrite collections a constructor already
        /// created instead of adding to them. A null source gives default(T).
        /// </summary>
        public static T CloneJson<T>(this T source)
        {
            if (Object.ReferenceEquals(source, null))
            {
                return default(T);
            }

            var deserializeSettings = new Newtonsoft.Json.JsonSerializerSettings { ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace };
            return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Newtonsoft.Json.JsonConvert.SerializeObject(source), deserializeSettings);
        }
    }

}

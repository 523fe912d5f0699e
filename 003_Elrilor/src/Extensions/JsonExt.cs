/*
 * JSON helpers on Newtonsoft.Json. They write a type name on every object and read it back, so
 * subclasses round-trip, and they skip reference loops instead of failing.
 */
using Newtonsoft.Json;
using System;

namespace Elrilor.Extensions
{
    static class JsonExt
    {
        private static JsonSerializerSettings Settings = new JsonSerializerSettings()
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            TypeNameHandling = TypeNameHandling.All
        };

        public static T FromJson<T>(this string json) where T : class
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        /// <summary>
        /// Reads the JSON as the given runtime type. Throws ArgumentException if the result is not
        /// a T; a null result is returned as null.
        /// </summary>
        public static T FromJson<T>(this string json, Type specific) where T : class
        {
            var res = JsonConvert.DeserializeObject(json, specific, Settings);

            if (res != null && !(res is T))
            {
                throw new ArgumentException($"Type [{specific.Name}] is not a subclass of [{typeof(T).Name}]");
            }

            return res as T;
        }

        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj, Settings);
        }
    }
}

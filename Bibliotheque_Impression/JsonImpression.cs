/*
 * Keeps an ordered list of print elements and converts it to and from JSON in which each object
 * carries its concrete type name, so reading it back rebuilds the right subclasses. FromJson first
 * parses the text to check every embedded type name against an allow rule, and deserializes only
 * if all of them pass. A rejected name or any exception leaves an empty list instead of throwing.
 * ToJson writes the list with the same type-name setting, so its output can be read back by
 * FromJson.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Bibliotheque_Impression
{
    [Serializable]
    public class JsonImpression
    {
        /// <summary>
        /// Ordered list of page elements; the engine generates them in this order.
        /// </summary>
        public List<JsonElementImpression> Elements { get; set; }

        public JsonImpression()
        {
            Elements = new List<JsonElementImpression>();
        }

        public void FromJson(String json)
        {
            try
            {
                // The check runs on the parsed token tree before any object is built, so one
                // disallowed name empties the whole result.
                if (!TypesAutorises(JToken.Parse(json)))
                {
                    Elements = new List<JsonElementImpression>();
                    return;
                }

                JsonSerializer serializer = new JsonSerializer();
                // Must match the setting used in ToJson, or the embedded type names would not be
                // used to pick subclasses.
                serializer.TypeNameHandling = TypeNameHandling.Objects;
                StringReader stringReader = new StringReader(json);
                JsonReader jsonReader = new JsonTextReader(stringReader);

                Elements = serializer.Deserialize<List<JsonElementImpression>>(jsonReader);
            }
            catch (Exception)
            {
                Elements = new List<JsonElementImpression>();
            }
        }

        /// <summary>
        /// A root that is not a container (a bare value) holds no properties and passes. Otherwise
        /// every "$type" property at any depth must be a string naming a type that resolves and is
        /// allowed. With no "$type" properties at all, All returns true.
        /// </summary>
        private static bool TypesAutorises(JToken racine)
        {
            JContainer conteneur = racine as JContainer;
            if (conteneur == null)
            {
                return true;
            }
            return conteneur.Descendants().OfType<JProperty>()
                .Where(p => p.Name == "$type")
                .All(p => p.Value.Type == JTokenType.String && TypeAutorise(Type.GetType((string)p.Value, false)));
        }

        /// <summary>
        /// Example: List&lt;Int32&gt; passes because its namespace is System.Collections.Generic
        /// and Int32 is primitive. A name that does not resolve gives null and fails, and so does a
        /// generic type outside that namespace.
        /// </summary>
        private static bool TypeAutorise(Type type)
        {
            if (type == null)
            {
                return false;
            }
            if (type.Assembly == typeof(JsonImpression).Assembly)
            {
                return true;
            }
            if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
            {
                return true;
            }
            if (type.IsGenericType && type.Namespace == "System.Collections.Generic")
            {
                return type.GetGenericArguments().All(TypeAutorise);
            }
            return false;
        }

        public String ToJson()
        {
            StringBuilder str = new StringBuilder();
            // A null list is replaced, so the output is an empty JSON array and the object keeps a
            // usable list afterwards.
            if (Elements == null)
            {
                Elements = new List<JsonElementImpression>();
            }

            StringWriter stringWriter = new StringWriter(str);

            JsonSerializer serializer = new JsonSerializer();
            serializer.TypeNameHandling = TypeNameHandling.Objects;
            JsonWriter writer = new JsonTextWriter(stringWriter);
            serializer.Serialize(writer, Elements);

            // Closing the writer flushes buffered text into the StringBuilder before it is read.
            writer.Close();
            stringWriter.Close();

            return str.ToString();
        }
    }
}

/*
 * Reads and writes a Type as its bare class name, and a dictionary keyed by Type as a JSON object
 * whose property names are those class names. CanConvert accepts both shapes, and ReadJson and
 * WriteJson each branch on whether they hold a Type or a dictionary. Dictionary values go through
 * the serializer as usual.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Reads and writes a Type as its plain class name, alone or as the key of a dictionary
/// (MetaData.abilityDescriptionDefinitions). Names resolve among the game's own types.
/// </summary>
public class TypeNameDictionaryConverter : JsonConverter
{
    public override bool CanConvert(Type objectType)
    {
        return typeof(Type).IsAssignableFrom(objectType) || (objectType.IsGenericType && objectType.GetGenericTypeDefinition() == typeof(Dictionary<,>) && objectType.GetGenericArguments()[0] == typeof(Type));
    }

    public static Type TypeForName(string typeName)
    {
        // A null name gives null; a name this assembly does not have throws rather than giving
        // null.
        return typeName == null ? null : typeof(TypeNameDictionaryConverter).Assembly.GetType(typeName, true);
    }

    public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
    {
        if (reader.TokenType == JsonToken.Null)
        {
            return null;
        }
        if (typeof(Type).IsAssignableFrom(objectType))
        {
            return TypeForName((string)reader.Value);
        }
        Type valueType = objectType.GetGenericArguments()[1];
        IDictionary dictionary = (IDictionary)Activator.CreateInstance(objectType);
        // Moves from the opening brace to the first property name; an empty object lands straight
        // on the closing brace and gives an empty dictionary.
        reader.Read();
        while (reader.TokenType == JsonToken.PropertyName)
        {
            Type key = TypeForName((string)reader.Value);
            reader.Read();
            dictionary[key] = serializer.Deserialize(reader, valueType);
            // Moves past the value to the next property name or the closing brace, which ends the
            // loop; a repeated key keeps its last value.
            reader.Read();
        }
        return dictionary;
    }

    public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
    {
        if (value is Type)
        {
            writer.WriteValue(((Type)value).Name);
            return;
        }
        writer.WriteStartObject();
        foreach (DictionaryEntry entry in (IDictionary)value)
        {
            writer.WritePropertyName(((Type)entry.Key).Name);
            serializer.Serialize(writer, entry.Value);
        }
        writer.WriteEndObject();
    }
}

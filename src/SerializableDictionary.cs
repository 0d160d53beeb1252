/*
 * A Dictionary that can be written to and read from XML as item elements. Each item holds a key
 * wrapped in a string element and a value written by a default XmlSerializer for TValue. WriteXml
 * writes only the items, because the caller writes the enclosing element around them. ReadXml
 * consumes that enclosing element, including its end tag.
 */
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;

[XmlRoot("dictionary")]
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
{

    #region IXmlSerializable Members
    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(System.Xml.XmlReader reader)
    {
        XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

        bool wasEmpty = reader.IsEmptyElement;
        reader.Read();

        if (wasEmpty)
        {
            return;
        }

        while (reader.NodeType != System.Xml.XmlNodeType.EndElement)
        {
            reader.ReadStartElement("item");

            reader.ReadStartElement("key");
            reader.ReadStartElement("string");
            // The key text is cast through object, so reading succeeds only when TKey is string;
            // other key types fail here with InvalidCastException.
            TKey key = (TKey)(object)reader.ReadString();
            reader.ReadEndElement();
            reader.ReadEndElement();

            reader.ReadStartElement("value");
            TValue value = (TValue)valueSerializer.Deserialize(reader);
            reader.ReadEndElement();

            // Add throws if the XML holds the same key twice.
            this.Add(key, value);

            reader.ReadEndElement();
            // Skips whitespace between items so the EndElement check sees the next real node.
            reader.MoveToContent();
        }
        reader.ReadEndElement();
    }

    public void WriteXml(System.Xml.XmlWriter writer)
    {
        XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

        foreach (TKey key in this.Keys)
        {
            writer.WriteStartElement("item");

            writer.WriteStartElement("key");
            writer.WriteStartElement("string");
            writer.WriteString(key.ToString());
            writer.WriteEndElement();
            writer.WriteEndElement();

            writer.WriteStartElement("value");
            TValue value = this[key];
            valueSerializer.Serialize(writer, value);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }
    }
    #endregion
}

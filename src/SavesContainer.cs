/*
 * Holds saved drawings and a tutorial flag, and writes or reads them as XML, to and from a file or
 * from a string.
 */
using System.Xml.Serialization;
using System.IO;

[XmlRoot("SavesContainer")]
public class SavesContainer
{
    [XmlArray("DrawingContainers")]
    [XmlArrayItem("DrawingContainer")]
    public SerializableTexture[] drawingContainers;
    /// <summary>
    /// Stays true when the loaded XML has no such element.
    /// </summary>
    public bool toShowTutorial = true;

    public void Save(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(SavesContainer));
        // FileMode.Create overwrites any existing file, while Load's FileMode.Open needs the file
        // to already exist.
        using (FileStream stream = new FileStream(path, FileMode.Create))
        {
            serializer.Serialize(stream, this);
        }
    }

    public static SavesContainer Load(string path)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(SavesContainer));
        using (FileStream stream = new FileStream(path, FileMode.Open))
        {
            return serializer.Deserialize(stream) as SavesContainer;
        }
    }

    public static SavesContainer LoadFromText(string text)
    {
        XmlSerializer serializer = new XmlSerializer(typeof(SavesContainer));
        return serializer.Deserialize(new StringReader(text)) as SavesContainer;
    }
}

// Stand-in for the maker's library OneIDTools: keeps a settings object in a file (XML serialization).
using System.IO;
using System.Xml.Serialization;

namespace OneIDTools.ServiceConfig
{
    public static class ServiceConfig
    {
        public static T LoadConfig<T>(string file) where T : new()
        {
            if (!File.Exists(file))
                return new T();
            using (StreamReader reader = new StreamReader(file))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        public static void SaveConfig<T>(T obj, string file)
        {
            using (StreamWriter writer = new StreamWriter(file))
                new XmlSerializer(typeof(T)).Serialize(writer, obj);
        }
    }
}

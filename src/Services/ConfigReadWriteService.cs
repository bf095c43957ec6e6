using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using CD_Compare.Extensions;
using CD_Compare.Models;

namespace CD_Compare.Services
{
  public class ConfigReadWriteService
  {
    public static void ReadConfig()
    {
      if (!File.Exists(ConfigData.ConfigFileName))
        return;
      using (FileStream fileStream = new FileStream(ConfigData.ConfigFileName, FileMode.Open))
      {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        binaryFormatter.Binder = new PrimitivesOnlyBinder();
        ConfigData.TopicForeColor = ((string) binaryFormatter.Deserialize((Stream) fileStream)).ColorFromHexString();
        ConfigData.TopicBackColor = ((string) binaryFormatter.Deserialize((Stream) fileStream)).ColorFromHexString();
        ConfigData.TopicItemForeColor = ((string) binaryFormatter.Deserialize((Stream) fileStream)).ColorFromHexString();
        ConfigData.TopicItemBackColor = ((string) binaryFormatter.Deserialize((Stream) fileStream)).ColorFromHexString();
        ConfigData.DataForeColor = ((string) binaryFormatter.Deserialize((Stream) fileStream)).ColorFromHexString();
        ConfigData.DataBackColor = ((string) binaryFormatter.Deserialize((Stream) fileStream)).ColorFromHexString();
        ConfigData.SelectedItemForeColor = ((string) binaryFormatter.Deserialize((Stream) fileStream)).ColorFromHexString();
        ConfigData.SelectedItemBackColor = ((string) binaryFormatter.Deserialize((Stream) fileStream)).ColorFromHexString();
        ConfigData.ResourceLogging = (bool) binaryFormatter.Deserialize((Stream) fileStream);
        fileStream.Close();
      }
    }

    public static void WriteConfig()
    {
      string directoryName = Path.GetDirectoryName(ConfigData.ConfigFileName);
      if (string.IsNullOrEmpty(directoryName))
        return;
      Directory.CreateDirectory(directoryName);
      using (FileStream fileStream = new FileStream(ConfigData.ConfigFileName, FileMode.Create, FileAccess.ReadWrite))
      {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        binaryFormatter.Serialize((Stream) fileStream, (object) ConfigData.TopicForeColor.ToString());
        binaryFormatter.Serialize((Stream) fileStream, (object) ConfigData.TopicBackColor.ToString());
        binaryFormatter.Serialize((Stream) fileStream, (object) ConfigData.TopicItemForeColor.ToString());
        binaryFormatter.Serialize((Stream) fileStream, (object) ConfigData.TopicItemBackColor.ToString());
        binaryFormatter.Serialize((Stream) fileStream, (object) ConfigData.DataForeColor.ToString());
        binaryFormatter.Serialize((Stream) fileStream, (object) ConfigData.DataBackColor.ToString());
        binaryFormatter.Serialize((Stream) fileStream, (object) ConfigData.SelectedItemForeColor.ToString());
        binaryFormatter.Serialize((Stream) fileStream, (object) ConfigData.SelectedItemBackColor.ToString());
        binaryFormatter.Serialize((Stream) fileStream, (object) ConfigData.ResourceLogging);
        fileStream.Close();
      }
    }

    private sealed class PrimitivesOnlyBinder : SerializationBinder
    {
      public override Type BindToType(string assemblyName, string typeName)
      {
        Type type = Type.GetType(typeName);
        if (type != null && type.IsPrimitive)
          return type;
        throw new SerializationException("Unexpected type in configuration file: " + typeName);
      }
    }
  }
}

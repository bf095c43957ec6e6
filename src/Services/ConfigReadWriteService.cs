/*
 * Saves and loads the highlight colors and the resource-logging flag held in ConfigData as a
 * sequence of BinaryFormatter records in one file. WriteConfig stores each color as its string
 * form and then the flag. ReadConfig must read the same nine records in the same order, turning
 * each string back into a Color through the ColorFromHexString extension.
 */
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
      // With no file, ConfigData keeps whatever values it already holds.
      if (!File.Exists(ConfigData.ConfigFileName))
        return;
      using (FileStream fileStream = new FileStream(ConfigData.ConfigFileName, FileMode.Open))
      {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        // The binder resolves each serialized type by name and accepts only primitive types. Any
        // other type name makes Deserialize throw SerializationException, which is not caught
        // here.
        binaryFormatter.Binder = new PrimitivesOnlyBinder();
        ConfigData.TopicForeColor = ((string) binaryFormatter.Deserialize(fileStream)).ColorFromHexString();
        ConfigData.TopicBackColor = ((string) binaryFormatter.Deserialize(fileStream)).ColorFromHexString();
        ConfigData.TopicItemForeColor = ((string) binaryFormatter.Deserialize(fileStream)).ColorFromHexString();
        ConfigData.TopicItemBackColor = ((string) binaryFormatter.Deserialize(fileStream)).ColorFromHexString();
        ConfigData.DataForeColor = ((string) binaryFormatter.Deserialize(fileStream)).ColorFromHexString();
        ConfigData.DataBackColor = ((string) binaryFormatter.Deserialize(fileStream)).ColorFromHexString();
        ConfigData.SelectedItemForeColor = ((string) binaryFormatter.Deserialize(fileStream)).ColorFromHexString();
        ConfigData.SelectedItemBackColor = ((string) binaryFormatter.Deserialize(fileStream)).ColorFromHexString();
        ConfigData.ResourceLogging = (bool) binaryFormatter.Deserialize(fileStream);
        fileStream.Close();
      }
    }

    public static void WriteConfig()
    {
      string directoryName = Path.GetDirectoryName(ConfigData.ConfigFileName);
      // A config file name with no directory part, such as a bare file name, gives an empty
      // directory name, so nothing is written.
      if (string.IsNullOrEmpty(directoryName))
        return;
      Directory.CreateDirectory(directoryName);
      // FileMode.Create truncates an existing file before the records are written.
      using (FileStream fileStream = new FileStream(ConfigData.ConfigFileName, FileMode.Create, FileAccess.ReadWrite))
      {
        BinaryFormatter binaryFormatter = new BinaryFormatter();
        // Color.ToString gives the #AARRGGBB hex form, which ReadConfig passes to
        // ColorFromHexString.
        binaryFormatter.Serialize(fileStream, ConfigData.TopicForeColor.ToString());
        binaryFormatter.Serialize(fileStream, ConfigData.TopicBackColor.ToString());
        binaryFormatter.Serialize(fileStream, ConfigData.TopicItemForeColor.ToString());
        binaryFormatter.Serialize(fileStream, ConfigData.TopicItemBackColor.ToString());
        binaryFormatter.Serialize(fileStream, ConfigData.DataForeColor.ToString());
        binaryFormatter.Serialize(fileStream, ConfigData.DataBackColor.ToString());
        binaryFormatter.Serialize(fileStream, ConfigData.SelectedItemForeColor.ToString());
        binaryFormatter.Serialize(fileStream, ConfigData.SelectedItemBackColor.ToString());
        binaryFormatter.Serialize(fileStream, ConfigData.ResourceLogging);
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

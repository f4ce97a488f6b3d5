/*
 * Keeps a static, process-wide key/value store of int, long, float, string, bool and DateTime
 * values, and serializes it to one binary blob through a DataStorage. Each SetValue call, and each
 * DeleteKey call that removes a key, sets a dirty flag. Flush writes only while that flag is set,
 * and Load reads the blob back into the same dictionary. The blob holds an Int32 entry count, then
 * for each entry a type byte, the key as a BinaryWriter string, and the value.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class Prefs {

  private const byte DATA_INT = 0x1;
  private const byte DATA_LONG = 0x2;
  private const byte DATA_FLOAT = 0x3;
  private const byte DATA_STRING = 0x4;
  private const byte DATA_BOOL = 0x5;
  private const byte DATA_DATE_TIME = 0x6;

  // maps class objects to their id type
  private static Dictionary<Type, byte> TypeIndexMap = new Dictionary<Type, byte>() {
    { typeof(int),      DATA_INT },
    { typeof(long),     DATA_LONG },
    { typeof(float),    DATA_FLOAT },
    { typeof(string),   DATA_STRING },
    { typeof(bool),     DATA_BOOL },
    { typeof(DateTime), DATA_DATE_TIME },
  };

  public static string dictionaryFileName = "prefs";
  private static Dictionary<string, object> dictionary = new Dictionary<string, object>();
  /// <summary>
  /// Dirty flag, so repeated Flush calls with no change in between write nothing.
  /// </summary>
  private static bool flushFlag = false;

  public static void SetValue(string key, int value) {
    Prefs.dictionary[key] = value;
    Prefs.flushFlag = true;
  }

  public static void SetValue(string key, long value) {
    Prefs.dictionary[key] = value;
    Prefs.flushFlag = true;
  }

  public static void SetValue(string key, float value) {
    Prefs.dictionary[key] = value;
    Prefs.flushFlag = true;
  }

  public static void SetValue(string key, string value) {
    Prefs.dictionary[key] = value;
    Prefs.flushFlag = true;
  }

  public static void SetValue(string key, bool value) {
    Prefs.dictionary[key] = value;
    Prefs.flushFlag = true;
  }

  public static void SetValue(string key, DateTime value) {
    Prefs.dictionary[key] = value;
    Prefs.flushFlag = true;
  }

  /// <summary>
  /// The getters unbox with an exact-type cast, so reading a key stored through another SetValue
  /// overload, such as GetInt on a long, throws InvalidCastException; absent keys return
  /// defaultValue.
  /// </summary>
  public static int GetInt(string key, int defaultValue = 0) {
    object oValue;
    if (Prefs.dictionary.TryGetValue(key, out oValue)) {
      return (int)oValue;
    }
    return defaultValue;
  }

  public static long GetLong(string key, long defaultValue = 0) {
    object oValue;
    if (Prefs.dictionary.TryGetValue(key, out oValue)) {
      return (long)oValue;
    }
    return defaultValue;
  }

  public static string GetString(string key, string defaultValue = null) {
    object oValue;
    if (Prefs.dictionary.TryGetValue(key, out oValue)) {
      // Uses 'as', so a non-string value under this key comes back as null instead of throwing.
      return oValue as string;
    }
    return defaultValue;
  }

  public static float GetFloat(string key, float defaultValue = 0f) {
    object oValue;
    if (Prefs.dictionary.TryGetValue(key, out oValue)) {
      return (float)oValue;
    }
    return defaultValue;
  }

  public static bool GetBool(string key, bool defaultValue = false) {
    object oValue;
    if (Prefs.dictionary.TryGetValue(key, out oValue)) {
      return (bool)oValue;
    }
    return defaultValue;
  }

  public static DateTime GetDateTime(string key, DateTime defaultValue = new DateTime()) {
    object oValue;
    if (Prefs.dictionary.TryGetValue(key, out oValue)) {
      return (DateTime)oValue;
    }
    return defaultValue;
  }

  public static bool HasKey(string key) {
    return Prefs.dictionary.ContainsKey(key);
  }

  public static bool DeleteKey(string key) {
    bool isRemoved = Prefs.dictionary.Remove(key);
    if (isRemoved) {
      // Removing an absent key returns false and leaves the flag alone, so no write is scheduled.
      Prefs.flushFlag = true;
    }
    return isRemoved;
  }

  public static void Flush(DataStorage dataStorage) {
    if (flushFlag) {
      // Cleared up front; any SetValue after this point marks the store dirty again for the next
      // Flush.
      flushFlag = false;
      MemoryStream memoryStream = new MemoryStream();
      BinaryWriter writer = new BinaryWriter(memoryStream);
      // The count goes first so that Load knows how many entries to read.
      writer.Write(dictionary.Count);
      foreach (KeyValuePair<string, object> keyValuePair in dictionary) {
        object instance = keyValuePair.Value;
        Type instanceType = instance.GetType();
        byte typeByte = 0;
        // The lookup uses the exact runtime type; a type absent from TypeIndexMap is reported
        // through AssertFail, and its entry is not written.
        if (Prefs.TypeIndexMap.TryGetValue(instanceType, out typeByte)) {
          writer.Write(typeByte);
          writer.Write(keyValuePair.Key);
          switch (typeByte) {
            case DATA_INT: Prefs.Write(writer, (int)instance); break;
            case DATA_LONG: Prefs.Write(writer, (long)instance); break;
            case DATA_FLOAT: Prefs.Write(writer, (float)instance); break;
            case DATA_STRING: Prefs.Write(writer, (string)instance); break;
            case DATA_BOOL: Prefs.Write(writer, (bool)instance); break;
            // A DateTime is stored as its 64-bit ToBinary value, which keeps its Kind for
            // FromBinary in Load.
            case DATA_DATE_TIME: Prefs.Write(writer, (DateTime)instance); break;
          }
        } else {
          DebugUtils.AssertFail("data type not found in index mapping: " + instanceType.ToString());
        }
      }
      writer.Flush();
      // The whole buffer goes out in one WriteAllBytes call under dictionaryFileName.
      dataStorage.WriteAllBytes(dictionaryFileName, memoryStream.ToArray());
      writer.Close();
    } else {
      DebugUtils.Log("Nothing in prefs to flush");
    }
  }

  /// <summary>
  /// Merges stored entries into the current dictionary without clearing it, and does not set the
  /// dirty flag. A null or empty buffer changes nothing, and an exception is caught and logged,
  /// which keeps any entries read before it.
  /// </summary>
  public static void Load(DataStorage dataStorage) {
    try {
      byte[] dataBuffer = dataStorage.ReadAllBytes(dictionaryFileName);
      if (dataBuffer != null) {
        if (dataBuffer.Length > 0) {
          BinaryReader reader = new BinaryReader(new MemoryStream(dataBuffer));
          int dictionaryCount = reader.ReadInt32();
          for (int i = 0; i < dictionaryCount; i++) {
            byte typeByte = reader.ReadByte();
            string key = reader.ReadString();
            object instance = null;
            // The read order for each entry must mirror Flush: type byte, key, then the value for
            // that type.
            switch (typeByte) {
              case DATA_INT: instance = reader.ReadInt32(); break;
              case DATA_LONG: instance = reader.ReadInt64(); break;
              case DATA_FLOAT: instance = reader.ReadSingle(); break;
              case DATA_STRING: instance = reader.ReadString(); break;
              case DATA_BOOL: instance = reader.ReadBoolean(); break;
              case DATA_DATE_TIME: instance = DateTime.FromBinary(reader.ReadInt64()); break;
            }
            if (instance != null) {
              dictionary[key] = instance;
            } else {
              DebugUtils.AssertFail("data read is null: key=" + key + " type=" + typeByte);
            }
          }
          reader.Close();
        }
      }
    }
    catch (Exception exception) {
      DebugUtils.Log(exception.Message);
    }
  }

  private static void Write(BinaryWriter writer, int value) {
    writer.Write(value);
  }

  private static void Write(BinaryWriter writer, long value) {
    writer.Write(value);
  }

  private static void Write(BinaryWriter writer, float value) {
    writer.Write(value);
  }

  private static void Write(BinaryWriter writer, string value) {
    writer.Write(value);
  }

  private static void Write(BinaryWriter writer, bool value) {
    writer.Write(value);
  }

  private static void Write(BinaryWriter writer, DateTime value) {
    writer.Write(value.ToBinary());
  }
}

/*
 * Keeps the registered saveables and writes their packs to a save file, and reads save files and
 * default saves back. A save is JSON: each pack is stored with its type name so that it loads back
 * into its class, and binary payloads are stored by ID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public class SaveLoadManager
{
    private static readonly JsonSerializerOptions PackOptions = new JsonSerializerOptions { IncludeFields = true };

    private readonly List<ISaveable> saveables = new List<ISaveable>();
    private bool savingEnabled = true;

    public string SavePath => Path.Combine(Application.persistentDataPath, "Saves", "save.json");

    public void RegisterToSave(ISaveable saveable)
    {
        if (!saveables.Contains(saveable))
        {
            saveables.Add(saveable);
        }
    }

    /// <summary>
    /// Replaces any registered saveable of the same type, so only the newest instance is saved.
    /// </summary>
    public void RegisterToSaveAsUnique(ISaveable saveable)
    {
        saveables.RemoveAll(registered => registered.GetType() == saveable.GetType());
        saveables.Add(saveable);
    }

    public void UnregisterFromSave(ISaveable saveable)
    {
        saveables.Remove(saveable);
    }

    public void EnableSaving()
    {
        savingEnabled = true;
    }

    public void Save(string reason)
    {
        if (!savingEnabled)
        {
            return;
        }

        JsonArray packs = new JsonArray();
        JsonObject binary = new JsonObject();

        foreach (ISaveable saveable in saveables.OrderByDescending(s => s.SavePriority).ToList())
        {
            ISavePack pack = saveable.SaveYourself();
            pack.BeforeSave();
            packs.Add(new JsonObject
            {
                ["type"] = pack.GetType().AssemblyQualifiedName,
                ["data"] = JsonSerializer.SerializeToNode(pack, pack.GetType(), PackOptions)
            });

            if (pack.BinaryData(out int id, out byte[] data))
            {
                binary[id.ToString()] = Convert.ToBase64String(data);
            }
        }

        Directory.CreateDirectory(Path.GetDirectoryName(SavePath));
        File.WriteAllText(SavePath, new JsonObject { ["packs"] = packs, ["binary"] = binary }.ToJsonString());
        Debug.Log($"Game saved ({reason}) to {SavePath}");
    }

    public void QuickSave()
    {
        Save("QuickSave");
    }

    public CookingSave Load(TextAsset saveAsset)
    {
        return saveAsset == null ? null : Parse(saveAsset.text);
    }

    /// <summary>
    /// Reads a save file, or with fromResources a text asset at that Resources path; null when
    /// neither exists.
    /// </summary>
    public CookingSave Load(string filepath, bool fromResources)
    {
        if (fromResources)
        {
            return Load(Resources.Load<TextAsset>(filepath));
        }

        return File.Exists(filepath) ? Parse(File.ReadAllText(filepath)) : null;
    }

    private CookingSave Parse(string text)
    {
        CookingSave save = new CookingSave();
        JsonNode root = JsonNode.Parse(text);

        foreach (JsonNode entry in root["packs"].AsArray())
        {
            Type packType = Type.GetType(entry["type"].GetValue<string>());
            save.Packs.Add((ISavePack)entry["data"].Deserialize(packType, PackOptions));
        }

        foreach (KeyValuePair<string, JsonNode> payload in root["binary"].AsObject())
        {
            save.BinaryPayloads[int.Parse(payload.Key)] = Convert.FromBase64String(payload.Value.GetValue<string>());
        }

        return save;
    }
}

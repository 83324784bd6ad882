// Stand-in for the Grasshopper host (GH_IO): named items held in memory, written and read back.
using System;
using System.Collections.Generic;

namespace GH_IO.Serialization
{
    public class GH_Chunk : GH_IWriter, GH_IReader
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        public GH_Chunk(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        public bool ItemExists(string itemName) => items.ContainsKey(itemName);

        public void SetString(string itemName, string itemValue) => items[itemName] = itemValue;
        public void SetInt32(string itemName, int itemValue) => items[itemName] = itemValue;
        public void SetBoolean(string itemName, bool itemValue) => items[itemName] = itemValue;
        public void SetGuid(string itemName, Guid itemValue) => items[itemName] = itemValue;
        public void SetByteArray(string itemName, byte[] itemValue) => items[itemName] = (byte[])itemValue.Clone();

        public string GetString(string itemName) => Get<string>(itemName);
        public int GetInt32(string itemName) => Get<int>(itemName);
        public bool GetBoolean(string itemName) => Get<bool>(itemName);
        public Guid GetGuid(string itemName) => Get<Guid>(itemName);
        public byte[] GetByteArray(string itemName) => (byte[])Get<byte[]>(itemName).Clone();

        public GH_IWriter CreateChunk(string name, int index)
        {
            var chunk = new GH_Chunk(name);
            items[$"chunk:{name}:{index}"] = chunk;
            return chunk;
        }

        /// <summary>
        /// The nested chunk, or null when there is none.
        /// </summary>
        public GH_IReader FindChunk(string name, int index)
        {
            return items.TryGetValue($"chunk:{name}:{index}", out var chunk) ? (GH_IReader)chunk : null;
        }

        /// <summary>
        /// A missing item or one of another type is an error, as when reading a file.
        /// </summary>
        private T Get<T>(string itemName)
        {
            if (!items.TryGetValue(itemName, out var value) || !(value is T typed))
                throw new KeyNotFoundException($"Item '{itemName}' of type {typeof(T).Name} not found in chunk '{Name}'.");
            return typed;
        }
    }
}

// Stand-in for the Grasshopper host (GH_IO): reads named items of an object's state.
namespace GH_IO.Serialization
{
    public interface GH_IReader
    {
        bool ItemExists(string itemName);
        string GetString(string itemName);
        int GetInt32(string itemName);
        bool GetBoolean(string itemName);
        System.Guid GetGuid(string itemName);
        byte[] GetByteArray(string itemName);
        GH_IReader FindChunk(string name, int index);
    }
}

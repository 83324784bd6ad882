// Stand-in for the Grasshopper host (GH_IO): writes named items of an object's state.
namespace GH_IO.Serialization
{
    public interface GH_IWriter
    {
        void SetString(string itemName, string itemValue);
        void SetInt32(string itemName, int itemValue);
        void SetBoolean(string itemName, bool itemValue);
        void SetGuid(string itemName, System.Guid itemValue);
        void SetByteArray(string itemName, byte[] itemValue);
        GH_IWriter CreateChunk(string name, int index);
    }
}

namespace ElviDex.Public.SdDtf.Builder
{
    /// <summary>
    /// Makes sdTF items of the objects it supports; of the builders that support an object, the one with the highest priority is used
    /// </summary>
    public interface ISdDtfDataItemBuilder
    {
        int Priority { get; }
        ISdDtfDataItem CreateDataItem(object obj);
        ISdDtfDataItem CreateDataItem(object obj, ISdDtfAttributes attributes);
        bool IsObjectSupported(object obj);
    }
}

namespace ElviDex.Public.Rhino.Export
{
    /// <summary>
    /// Result of an export of Rhino objects
    /// </summary>
    public enum ExportStatus
    {
        Success,
        /// <summary>
        /// None of the objects could be exported; no file was written
        /// </summary>
        EmptyResult,
        Failure,
    }
}

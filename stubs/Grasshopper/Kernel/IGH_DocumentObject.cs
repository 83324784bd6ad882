// Stand-in for the Grasshopper host: an object on the canvas of a document.
using GH_IO;
using System;

namespace Grasshopper.Kernel
{
    public interface IGH_DocumentObject : GH_ISerializable
    {
        Guid InstanceGuid { get; }
        string Name { get; set; }
        string NickName { get; set; }
        string Description { get; set; }
        IGH_Attributes Attributes { get; set; }
        void CreateAttributes();
        void AddedToDocument(GH_Document document);
        void ExpireSolution(bool recompute);
    }
}

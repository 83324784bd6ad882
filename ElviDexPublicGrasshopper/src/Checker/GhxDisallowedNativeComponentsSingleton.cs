/*
 * Builds, on request, the fixed set of native Grasshopper components that definitions may not
 * contain, turning each hard-coded entry into an IGhxDisallowedComponent through an injected
 * factory. The factory is the class's only collaborator: the constructor stores it, and every read
 * of DisallowedNativeComponents calls it once per entry, in source order, and returns the results
 * as a new list. The class keeps no state besides the factory reference, so nothing is cached
 * between reads, and the only ordering needed is construction before the first read. Each entry
 * passes a component id, a display name and a third Guid, which is Guid.Empty for every entry
 * except the Python one; the script entries also pass omitFromIdList as true.
 */
using System;

namespace ElviDex.Public.Grasshopper.Checker
{
    /// <summary>
    /// Implements IGhxDisallowedNativeComponents by exposing a single read-only sequence. The class
    /// holds no stored list, so the banned components exist only in the getter's initializer, and
    /// adding or removing one means editing that initializer. The factory reference is written once
    /// and never changed afterwards, so a read of the property changes no field of this class. Any
    /// state beyond that belongs to whatever factory is passed in.
    /// </summary>
    public class GhxDisallowedNativeComponentsSingleton
        : IGhxDisallowedNativeComponents
    {
        /// <summary>
        /// Takes the factory that turns each set of raw values (id, name, third Guid, optional
        /// flag) into an IGhxDisallowedComponent. The argument is stored as given, with no null
        /// check, so passing null does not fail here. Instead, the first read of
        /// DisallowedNativeComponents throws a NullReferenceException when the first list element
        /// tries to call the factory. Construction does no other work and creates no components, so
        /// building this object is cheap, although each read of the property is not.
        /// </summary>
        public GhxDisallowedNativeComponentsSingleton(
            IGhxDisallowedComponentTypedFactory disallowedComponentFactory)
        {
            // This is the only assignment to the property, so the factory reference never changes
            // after construction, and every read of the list goes through the same factory.
            DisallowedComponentFactory = disallowedComponentFactory;
        }

        /// <summary>
        /// The getter and the setter are both private, so callers cannot read or replace the
        /// factory. They cannot change how later reads build their components, and the interface
        /// exposes only the resulting sequence.
        /// </summary>
        private IGhxDisallowedComponentTypedFactory DisallowedComponentFactory { get; set; }

        /// <summary>
        /// Returns the list of native Grasshopper components which are not permitted in definitions.
        /// Scripting components (C#, Visual Basic, Python) have "omitFromIdList" set to True.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IGhxDisallowedComponent> DisallowedNativeComponents
        {
            // The whole initializer runs on every access. A caller that enumerates the property
            // twice, or reads it inside a loop, starts a new round of factory calls each time and
            // gets a separate list. The items in that list are whatever the factory returns, so
            // reference equality between reads holds only if the factory hands back shared
            // instances. Holding one read in a local variable avoids repeating the work.
            get
            {
                // The collection initializer adds each factory result in the order written, so the
                // returned sequence keeps source order. If any factory call throws, or Guid.Parse
                // throws a FormatException on a malformed string, no list is returned at all.
                // Display names repeat with different ids: for example, "Import 3DM", "Leader",
                // "Text Entity", "Unit System" and "Model Object" each appear twice, so only the
                // id tells those entries apart. The script entries take their ids from constants
                // in Components rather than from Guid.Parse. The Python entry alone passes a
                // Components constant instead of Guid.Empty as its third argument.
                return new System.Collections.Generic.List<IGhxDisallowedComponent>()
                {
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("5a2b0735-ba98-4b7d-a7d3-c1dfc04475ad"), "Timer", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("401aa475-997a-4139-991d-f980ffdcf908"), "Data recorder", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("65283518-ad00-49d3-87fb-f76823ebb162"), "Data Dam", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("e6dd2904-14bc-455b-8376-948bf2e3a7bc"), "Galapagos", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Components.GhMcNeelStaticComponentIds.GRASSHOPPER_LEGACY_CSHARP_SCRIPT_COMPONENT_ID, "C# Script", Guid.Empty, omitFromIdList: true ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Components.GhMcNeelStaticComponentIds.GRASSHOPPER_LEGACY_CSHARP_SCRIPT_COMPONENT_ID_OBSOLETE, "C# Script", Guid.Empty, omitFromIdList: true ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Components.GhMcNeelStaticComponentIds.GRASSHOPPER_LEGACY_CSHARP_SCRIPT_COMPONENT_ID_OBSOLETE2, "DotNET C# Script (LEGACY)", Guid.Empty, omitFromIdList: true ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Components.GhMcNeelStaticComponentIds.GRASSHOPPER_LEGACY_VB_SCRIPT_COMPONENT_ID, "VB Script", Guid.Empty, omitFromIdList: true ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Components.GhMcNeelStaticComponentIds.GRASSHOPPER_LEGACY_VB_SCRIPT_COMPONENT_ID_OBSOLETE, "VB Script", Guid.Empty, omitFromIdList: true ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Components.GhMcNeelStaticComponentIds.GRASSHOPPER_LEGACY_VB_SCRIPT_COMPONENT_ID_OBSOLETE2, "DotNET VB Script (LEGACY)", Guid.Empty, omitFromIdList: true ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("b8a66384-fc66-4574-a8a9-ad18e610d623"), "Import Coordinates", Guid.Empty  ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("383929c0-6515-4899-8b4b-3bd0d0b32471"), "Import PDB", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("6587fcbf-e3cf-480a-b2f5-641794474194"), "Read File", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("f055c5d7-5d97-4964-90c7-8e9eee9a8a39"), "Import 3DM", Guid.Empty  ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("c2c0c6cf-f362-4047-a159-21a72e7c272a"), "Import Image", Guid.Empty  ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("aa538b89-3df8-436f-9ae4-bc44525984de"), "Import SHP", Guid.Empty  ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("d8033e3f-8387-4ffc-ab99-929218e8c740"), "Data Input", Guid.Empty  ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("dcd23728-8e0e-4241-94b3-7cc3985031dd"), "Data Output", Guid.Empty  ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("f91778ca-2700-42fc-8ee6-74049a2292b5"), "Geometry Cache", Guid.Empty  ),
             
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Components.GhMcNeelStaticComponentIds.GRASSHOPPER_LEGACY_PYTHON_SCRIPT_COMPONENT_ID, "Python Script", Components.GhMcNeelStaticComponentIds.PYTHONINTERPRETER_LEGACY_PLUGIN_ID, omitFromIdList: true ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("4ac24770-e38b-4363-be38-551a3b134707"), "Make2D Rhino View", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("4439a51b-8d24-4924-b8e2-f77e7f8f5bec"), "Clash", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("ae2531b4-bab2-4bb1-b5bf-f2143d10c132"), "Context Bake", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("73215ec5-0eb5-4f85-9e07-b09c4590ce2b"), "Context Print", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("41dd7ba9-1f53-49d9-af42-a9270b0e9454"), "Get Geometry", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("b228887e-0852-4d9f-bd46-2591646e0d7c"), "Get Integer", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("af519c71-7dc1-4524-b8cc-add5544e2ef6"), "Get Line", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("7b36b876-9451-46f5-8220-a200d969cc66"), "Get Number", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("997704ba-c1d3-4262-9090-927c81347ce6"), "Get Point", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("fed87bdd-8327-49cd-949c-09d70f3c345c"), "Get String", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("6ce90407-9eac-4a1a-a81a-949b601f18f3"), "Gradient Hatch", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("216bccd8-bf29-4d3c-b791-54c89a180db3"), "Image Resource", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("317f1cb2-820d-4a8f-b5c8-5de3594ddfba"), "Import 3DM", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("c0b3c6e9-d05d-4c51-a0df-1ce2678c7a33"), "Mesh from SubD", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("f1b75016-5818-4ece-be56-065253a2357d"), "MultiPipe", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("5f9e4549-8135-4a90-97c8-8a34bf05e99a"), "Pattern Hatch", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("1a17d3f0-c8f8-4ee9-8dab-ea1c29db6a49"), "Quad Remesh", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("f562505b-4c49-49d1-932d-c8804b3fcec6"), "Quad Remesh Settings", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("b7cbe6eb-0608-4038-88e0-50495a559a41"), "Quadmesh Settings", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("89cd1a12-0007-4581-99ba-66578665e610"), "SubD", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("10487e4e-a405-48b5-b188-5a8a6328418b"), "SubD Box", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("c1a57c2a-11c5-4f77-851e-0a7dffef848e"), "SubD Control Polygon", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("2183c4c6-b5b3-45d2-9261-2096c9357f92"), "SubD Edges", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("855a2c73-31c0-41d2-b061-57d54229d11b"), "SubD from Mesh", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("83c81431-17bc-4bff-bb85-be0a846bd044"), "SubD Faces", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("264b4aa6-4915-4a67-86a7-22a5c4acf565"), "SubD Fuse", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("cd9efa8f-0084-4d52-ab13-ad88ff22dc46"), "SubD Vertices", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("866222ee-6093-4af8-8944-2f9264885385"), "TriRemesh", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("f638f034-5ce2-4536-8fa5-2c6ab8e9456c"), "Extrusion", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("850b6368-ff26-48ce-9773-ac554ffbaeef"), "Point Cloud", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("1eb74534-dba3-4d5b-b177-264c9dd58549"), "Angular Dimension", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("2773c606-0a71-46d2-9921-e63e22e09e3b"), "Annotation Dot", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("71dfdc22-9723-4c6a-a541-a7b25c66b1a2"), "Centermark", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("a4bfb03e-700d-4517-8c6b-1e88b466a781"), "Hatch", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("445f328a-45b3-4c67-a784-dc354a8992cd"), "Leader", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("ba477838-8571-4bfe-8e3c-cd71bd946d7d"), "Linear Dimension", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("b23c41cf-6b36-46f1-9843-bcc0d9d69301"), "Ordinate Dimension", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("9b1495a1-6c40-447a-b8fb-60b7ea71b47f"), "Radial Dimension", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("79a2eb73-658a-41a1-99e6-c12fe3357de0"), "Text Entity", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("6e669311-7c38-400b-94bd-cc3684c71204"), "Block Instance", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("7069208c-c471-4b82-bae6-e938f16dacb0"), "View", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("92bc91e8-b235-4eed-86d5-0aced5c9c4bf"), "Unit System", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("116df248-630e-4045-8c81-58693d1ff3a4"), "Clamp", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("eeb8f5d3-2c5e-46bd-a368-10f0f9576fe9"), "Custom Curve Preview", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("a45e648e-a4f5-4408-a222-9b67f64a8622"), "Point Cloud Contour", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("e28fa9c3-aed2-4595-bbd3-497255f7280c"), "Point Cloud Section", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("76c87974-75f6-40b1-a6f6-3ced07a6c903"), "Aligned Dimension", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("14a26cd3-abe2-4651-b1f9-0b9177bcc220"), "Angle Dimension (Arc)", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("08a8ba79-88b0-47c7-8e8b-be30d6ce6b50"), "Angle Dimension (Lines)", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("20a1c36b-4ee3-449f-a910-ef50b4adddf7"), "Angle Dimension (Points)", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("413327a1-b01a-4de2-a9f1-71cfdce98e47"), "Centermark", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("c9b4ad52-1e01-4317-bbde-3ababcc31bea"), "Leader", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("e3d2df3d-8ef3-4b2d-8b05-ce68656aaa3a"), "Linear Dimension", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("ffc6bd57-414f-49e6-999e-4c94ec8fa69f"), "Ordinate Dimension", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("eba95904-9ef5-40f8-8590-079055192299"), "Radial Dimension", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("2da6cc22-3b17-40ff-909a-162f77a7d532"), "Text Dot", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("64fda9ad-68a6-4871-8031-ca71f6ba2a21"), "Text Entity", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("62f8596e-ad64-4012-91d4-9fde13b96442"), "Annotation Style", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("55fb8124-766b-4d36-935a-ebb182d867dc"), "Annotation Style Overrides", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("08877dc8-0192-4052-aa81-eb9092bc2b9d"), "Annotation Text Overrides", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("0233a5e5-91d3-4cd6-be0f-6d7ce5de3202"), "Query Annotation Styles", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("169fee80-074f-4b6a-9e60-cde26129d10b"), "Annotation Arrow Settings", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("28f6d54b-68cf-4044-a1ff-6949aae1921b"), "Annotation Dimension Settings", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("ba19c081-5242-47f7-9555-caea0467a3e6"), "Annotation Leader Settings", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("67f33fe0-84aa-4c2d-869b-bcd9506d1174"), "Annotation Text Settings", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("3cfd77d3-30d0-45f6-adeb-ea8defed58d3"), "Annotation Tolerance Settings", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("2eccca8b-b190-4eef-9ead-0659ac1ef900"), "Annotation Units Settings", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("522ffa00-cf42-4e34-90b6-eb375d901c74"), "Model Font", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("c6d7093d-90a1-4cad-9533-c066222b322b"), "Query Installed Fonts", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("1fae4c7a-d84a-4f04-8400-179e13193381"), "Content Cache", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("ed9fbfde-1a0d-4469-a03f-feb54ac3e5cf"), "Content Details", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("f03f9435-810e-4afa-8a9b-ed4132554730"), "Content Information", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("a3a15b59-10f5-4625-8086-7d36f90e7c3c"), "Convert Units", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("f28708ed-145f-4269-a75a-e592dc202f61"), "Evaluate Text Fields", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("c7daf500-3ffd-43e9-9562-1f2b4e2596cf"), "Text Field Expression", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("c14e5cc8-aa4e-48ec-b95b-39f96dd36d79"), "Unit System", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("3da3fd40-b2fb-483c-8d1a-1b557eba66cd"), "User Text", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("d6cb16a3-a3d9-4506-b5c3-f82e48fd20b9"), "Filter Content", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("709cb378-b1fa-4b92-aff4-8138831b0cdf"), "Group Content", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("91f1eafc-4804-4f9f-96ad-35be27178c36"), "Order Content", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("2ec65d2f-c274-4ea9-a2a3-cb20e77b533f"), "Equality Filter", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("54241147-44f9-4019-a0a1-27a66871a867"), "Greater Than Filter", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("4f4fc2ac-98ac-485a-b88b-f23965e16de8"), "Intersection Filter", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("335e597f-cf4e-40f6-8734-17896ea42a9f"), "Less Than Filter", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("7f3681b2-84bb-4da1-ba7a-c19bce165595"), "Logical And Filter", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("d7f090c3-f5c5-42ff-801b-19a4c2cd9274"), "Logical Not Filter", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("488c5ae8-f802-4994-b1d1-31a467a77399"), "Logical Or Filter", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("63781bc9-6705-4a8c-8704-010655dcad76"), "Union Filter", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("e59e1368-a7c3-4a35-9f1d-8cf2cf67dc1b"), "Contains Text Filter", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("8f209ecb-f743-4e21-813f-17f8705dd8f1"), "Match Text Filter", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("4cb37955-a5a7-4251-8675-aa136cf9b84d"), "Import Content", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("546298c8-bcb4-4fc9-8ba9-e793fce3e8e5"), "Query Directory", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("40abbc84-7bc1-4b05-bb32-10976d2e7157"), "Model Linetype", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("7e266319-a439-481e-afa5-daa09ab97417"), "Query Model Linetypes", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("298e0adf-625a-4207-9d0f-c22212480c4c"), "Colour Gradient", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("f0d3ee56-9425-4417-a39e-1b08327ef6a4"), "Gradient Colour Stop", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("3bbd57f0-d6d7-4863-ab2b-d094015b286c"), "Model Hatch", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("3ed4d673-02f6-48f7-aa81-69587f83e201"), "Hatch Line", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("e8220404-e41f-4845-b733-db281b49e73b"), "Import Hatch Pattern", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("67b2a54a-e2f9-4911-a0cc-eae7e7e06f65"), "Model Hatch Pattern", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("ff5d442a-44f2-4631-9295-dbb43efecb7a"), "Query Model Hatch Patterns", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("b4610792-5911-4b2e-b564-724d9b5b1494"), "Model Layer", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("1778f81a-dbab-422c-9d84-98a5f6d260fb"), "Query Model Layers", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("6354d626-df14-488d-885d-ed51b2efe97f"), "Model Block Instance", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("72030d3d-12fc-4f1f-8565-c924781eef67"), "Export Model Block Definition", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("c4e64c79-9e77-410c-96f5-877928c65850"), "Import Model Block Definition", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("eacece94-a2fa-4c51-9461-2baa582bc403"), "Model Block Definition", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("960a32ab-3e64-4075-855d-df701ee924e7"), "Query Model Block Definitions", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("f0574152-cab4-49e4-8b48-f02326970625"), "Explode Object", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("d7071c97-bc7f-4966-beba-b7110064eebf"), "Model Object", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("3ed98048-ed09-41ef-b378-74c60c8d3e9a"), "Query Model Objects", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("e843424b-2b2e-4a3f-8528-18e3c188a474"), "Display Attributes", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("7fe5b7ab-f156-48e2-bc80-b97a046e109f"), "Display Colour", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("3ec83758-5dcf-4f26-9400-f8232f471b88"), "Drafting Attributes", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("41995f16-087e-425a-97c4-ec4fa0f78e1c"), "Object Linetype", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("bb2047a6-209d-4313-9b94-26ad886b0ec2"), "Print Colour", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("52a53903-46bf-42c2-818f-c23344fc53c5"), "Print Width", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("6c814c77-ec1b-44d6-bf5a-e637d4b34256"), "Render Attributes", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("2846e179-728a-4146-b0ce-a33e7d591873"), "Render Material", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("e5b96cc1-4843-4ef2-9a5f-f7eba9146d81"), "Visibility Attributes", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("1c30cbca-3907-4e28-9003-b06352f5459c"), "Model Object", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("3653cf51-4fa3-473b-b742-746c59a33796"), "Object Display Colour", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("8aa197e1-20fc-4662-8c05-1474668d3636"), "Object Display Mode", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("8ff0c4b8-0798-49c0-8f2e-e726edfe1b48"), "Object Linetype", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("c17f7249-7f62-477d-b66d-fb79ef67eae0"), "Object Material", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("3e972aa1-906f-4957-9e1f-956cb1429030"), "Object Print Colour", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("22149be8-8a95-4018-af41-050d03d5709b"), "Object Print Width", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("7062df7c-7f0e-484b-9354-902a8762499a"), "Model Material", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("b4804676-05f8-4edd-80ac-7c7227066a6b"), "Query Model Materials", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("17f44ecd-76b0-4074-87f0-d96aa62a13ac"), "Model View", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("d79e5455-9dc8-4ecb-9fa2-fe511258841e"), "Model Viewport", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("dd56e383-3492-4da2-b857-781faf3f6a39"), "Query Pages", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("0fee6d09-eed8-4b01-ae29-de1806683baf"), "Query Viewports", Guid.Empty ),
                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("218d6810-99a9-4e39-89a1-a11560cfdbc5"), "Zoom Extents", Guid.Empty ),

                    DisallowedComponentFactory.CreateGhxDisallowedComponent( Guid.Parse("af684a85-eb3c-4d62-8931-cc2820855100"), "ShrinkWrap", Guid.Empty ),
                };
            }
        }
    }
}

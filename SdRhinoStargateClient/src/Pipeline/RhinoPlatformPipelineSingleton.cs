/*
 * Implements the platform pipeline over the active Rhino document, doing all document work on the
 * Rhino UI thread through RhinoAppUtils. Bake queues each geometry with converted attributes in
 * the bake repository and then runs that repository's command. Get reads the current selection and
 * converts the Rhino attributes back. Both type checks accept any GeometryBase subtype. The
 * readiness check requires an open document and a bake command name, which is what Bake needs in
 * order to run.
 */
using System.Collections.Generic;
using System.Linq;
using ElviDex.Common.Rhino.Attributes;
using ElviDex.Public.Pipeline;
using ElviDex.Public.Rhino.Baking;
using ElviDex.Public.Rhino.Ui;
using Rhino;
using Rhino.Geometry;

namespace SdRhinoStargateClient.Pipeline
{
    /// <summary>
    /// The platform's data pipeline into the active Rhino document: bakes through the bake command, gets the selected objects.
    /// </summary>
    public class RhinoPlatformPipelineSingleton : IPlatformPipeline
    {
        public RhinoPlatformPipelineSingleton(IPlatformPipelineComponentFactory componentFactory, IBakeRepository bakeRepository,
            IRhObjectAttributeConverter attributeConverter)
        {
            ComponentFactory = componentFactory;
            BakeRepository = bakeRepository;
            AttributeConverter = attributeConverter;
        }

        /// <summary>
        /// This queue is shared between Bake and the command it runs; the command's name comes from
        /// it too.
        /// </summary>
        private IBakeRepository BakeRepository { get; }
        private IRhObjectAttributeConverter AttributeConverter { get; }

        /// <summary>
        /// Fixed identifier for this client
        /// </summary>
        public string ClientId => "B48A0EC1-1CB7-4DA9-A294-D54E9FFB12C6";

        public IPlatformPipelineComponentFactory ComponentFactory { get; }

        /// <summary>
        /// Queues the geometry with its converted attributes and runs the bake command on the UI thread; counts the objects
        /// the document gained.
        /// </summary>
        public IPlatformPipelineBakeResult Bake(IPlatformPipelineDataCollectionUntyped untypedCollection, IPlatformPipelineDataContext context)
        {
            return RhinoAppUtils.InvokeOnRhinoUiThread<IPlatformPipelineBakeResult>(() =>
            {
                var doc = RhinoDoc.ActiveDoc;
                var errors = new List<string>();
                // Items that are not geometry are reported, naming their type and the context,
                // instead of being queued.
                foreach (var item in untypedCollection)
                {
                    if (item.Key is GeometryBase geometry)
                        BakeRepository.Add(geometry, AttributeConverter.ConvertSdObjectAttributesToRhinoObjectAttributes(item.Value, context.InclusionSettings, doc, errors));
                    else
                        errors.Add($"An object of type {item.Key?.GetType().Name} in {context.Name} cannot be baked.");
                }
                // The object count is taken before the command runs, so the result is the number
                // of objects it added: 12 before and 15 after gives 3.
                int count = doc.Objects.Count;
                // With nothing queued the command is not run, and the difference reported is 0.
                if (BakeRepository.Count > 0)
                    RhinoApp.RunScript(BakeRepository.BakeCommandName, false);
                // Duplicate messages are collapsed and joined by spaces; with no errors the
                // message is null, not an empty string.
                return new PlatformPipelineBakeResult(doc.Objects.Count - count, errors.Count == 0 ? null : string.Join(" ", errors.Distinct()));
            });
        }

        /// <summary>
        /// The selected objects of the context's type with their attributes
        /// </summary>
        public IPlatformPipelineGetResultUntyped Get(IPlatformPipelineDataContext context)
        {
            return RhinoAppUtils.InvokeOnRhinoUiThread<IPlatformPipelineGetResultUntyped>(() =>
            {
                var data = ComponentFactory.CreatePlatformPipelineDataCollectionUntyped();
                // Lights and grips are excluded, and selected objects whose geometry is not an
                // instance of the context's type are skipped.
                foreach (var obj in RhinoDoc.ActiveDoc.Objects.GetSelectedObjects(false, false).Where(o => context.Type.IsInstanceOfType(o.Geometry)))
                    data.Add(obj.Geometry, AttributeConverter.ConvertRhinoObjectAttributesToSdObjectAttributes(obj, context.InclusionSettings));
                return new PlatformPipelineGetResultUntyped(data);
            });
        }

        public bool IsTypeSupportedForBake(IPlatformPipelineDataContext context)
        {
            // Bake and get use the same rule, so any GeometryBase subtype such as Mesh, Curve or
            // Point passes both.
            return typeof(GeometryBase).IsAssignableFrom(context.Type);
        }

        public bool IsTypeSupportedForGet(IPlatformPipelineDataContext context)
        {
            return typeof(GeometryBase).IsAssignableFrom(context.Type);
        }

        /// <summary>
        /// The document check comes first, and message is null exactly when the method returns
        /// true.
        /// </summary>
        public bool IsPipelineClientReadyForGetAndBake(out string message)
        {
            message = RhinoDoc.ActiveDoc == null ? "No Rhino document is open."
                : BakeRepository.BakeCommandName == null ? "The bake command is not loaded." : null;
            return message == null;
        }
    }
}

/*
 * Presents Grasshopper to the ElviDex pipeline as a client with a fixed id and the name
 * "Grasshopper". The three readiness checks at the end answer true with a null message and do not
 * examine any state. A caller that checks installation, running state and readiness before using
 * this client therefore always gets a positive answer.
 */
using ElviDex.Public.Pipeline;
using System;

namespace SdGhClient.Pipeline
{
    public class GrasshopperPlatformPipelineSingleton : IPlatformPipeline
    {
        /// <summary>
        /// A constant string, so every access and every instance report the same id.
        /// </summary>
        public string ClientId => "E3F8FF7E-AA8B-4968-A0F7-DF8E1DACDC79";

        /// <summary>
        /// A constant client name returned on every access.
        /// </summary>
        public string ClientName => "Grasshopper";

        public IPlatformPipelineComponentFactory ComponentFactory => throw new NotImplementedException();

        public string HelpUrl => throw new NotImplementedException();

        public IPlatformPipelineBakeResult Bake(IPlatformPipelineDataCollectionUntyped untypedCollection, IPlatformPipelineDataContext context)
        {
            throw new NotImplementedException();
        }

        public IPlatformPipelineBakeResult Bake<T>(IPlatformPipelineDataCollectionGeneric<T> typedCollection, IPlatformPipelineDataContext context = null)
        {
            throw new NotImplementedException();
        }

        public IPlatformPipelineGetResultUntyped Get(IPlatformPipelineDataContext context)
        {
            throw new NotImplementedException();
        }

        public IPlatformPipelineGetResultGeneric<T> Get<T>(IPlatformPipelineDataContext context)
        {
            throw new NotImplementedException();
        }

        public bool IsTypeSupportedForBake(IPlatformPipelineDataContext context)
        {
            throw new NotImplementedException();
        }

        public bool IsTypeSupportedForBake<T>(IPlatformPipelineDataContext context = null)
        {
            throw new NotImplementedException();
        }

        public bool IsTypeSupportedForGet(IPlatformPipelineDataContext context)
        {
            throw new NotImplementedException();
        }

        public bool IsTypeSupportedForGet<T>(IPlatformPipelineDataContext context = null)
        {
            throw new NotImplementedException();
        }

        public bool PrintMessage(string message)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Constant result with no inspection: true, and message set to null.
        /// </summary>
        public bool IsPipelineClientInstalled(out string message)
        {
            message = null; // installed
            return true;
        }

        /// <summary>
        /// Answers the same way as the installation check, true with a null message.
        /// </summary>
        public bool IsPipelineClientRunning(out string message)
        {
            message = null; // running
            return true;
        }

        /// <summary>
        /// Also constant, so this readiness gate never blocks a caller.
        /// </summary>
        public bool IsPipelineClientReadyForGetAndBake(out string message)
        {
            message = null; // ready
            return true;
        }
    }
}

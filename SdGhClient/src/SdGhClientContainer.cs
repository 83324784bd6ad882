using System;
using System.Collections.Generic;
using ElviDex.Common.Container;

namespace SdGhClient
{
    /// <summary>
    /// The plug-in's inversion of control container, built on first use from this assembly and the
    /// libraries under it (dependencies first).
    /// </summary>
    public static class SdGhClientContainer
    {
        private static readonly Lazy<IIocContainer> container = new Lazy<IIocContainer>(() =>
            Initializer.InitializeContainer(
                typeof(SdGhClientContainer).Assembly,
                new List<string>
                {
                    "ElviDex",
                    "ElviDexPublicRhinoSdDtfBuilder",
                    "ElviDexSDK",
                    "ElviDexPublicGrasshopper",
                    "ElviDexPublicGrasshopperSdDtf",
                },
                null,
                null,
                true));

        public static IIocContainer Container => container.Value;
    }
}

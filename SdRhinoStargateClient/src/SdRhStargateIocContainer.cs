using Castle.Windsor;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Versioning;
using ElviDex.Common.Container;
using ElviDex.Public.Rhino.Ui;
using SdRhinoStargateClient.StargateCommandHandlers;
using SdRhinoStargateClient.Service;
using SdRhinoStargateClient.Service.Interfaces;
using System.Linq;

namespace SdRhinoStargateClient
{
	/// <summary>
	/// This class is the main Inversion of Control (IoC) container for the PlugIn.
	/// It holds all the Castle Windsor installers & initialization code.
	/// </summary>
	static class SdRhStargateIocContainer
	{
		/// <summary>
		/// Remember! Always keep the correct order
		/// (e.g. CommonLib, before RhCommonLib before SdPublicLib).
		/// </summary>
		private static List<string> AssemblyNames = new List<string>
		{
			"SdCommonInterfaces",
			"SdCommonLib",

			"SdOsInterfaces",

			"SdPublicInterfaces",
			"SdPublicLib",

			"SdTfInterfaces",
			"SdTfLib",

			"SdRhCommon3dmLib",
			"SdRhTfInterfaces",
			"SdRhTfLib",
			"SdRhCommonInterfaces",
			"SdRhCommonLib",

			"SdTfSdPublicInterfaces",
			"SdTfSdPublicLib",

			"ElviDex",
			"ElviDexSDK",
			"ElviDexSDK.SdTf",
			"ElviDexPublicRhinoSdDtfBuilder",
		};

		/// <summary>
		/// Stays null until Init succeeds, so a failed build is retried on the next access.
		/// </summary>
		private static IIocContainer Container_;

		/// <summary>
		/// Install the container.
		/// </summary>
		public static IIocContainer Install()
		{
			// Install and Container both run Init, which builds the container only on the first
			// successful call.
			return Container;
		}

		/// <summary>
		/// Initialization function
		/// </summary>
		public static bool Init()
		{
			// Initialize only once
			if (Container_ != null)
				return true;

			//
			// Find all assembly references to initialize IoC containers
			//

			var assembly = typeof(SdRhStargateIocContainer).Assembly;

			// A failure is shown to the user and reported as false instead of being thrown, so the
			// plugin constructor keeps running with a null container.
			try
			{
				// The sorted reference list is never passed on; the build uses AssemblyNames,
				// whose order must stay dependency-first.
				var refs = assembly.GetReferencedAssemblies().Select(a => a.Name).ToList();
				refs.Sort();

				//
				// Build the container
				//
				Container_ = Initializer.InitializeContainer(
					typeof(SdRhStargateIocContainer).Assembly, 
					AssemblyNames,
					null,
					"librhino3dm_native",
					true);

				return true;
			}
			catch (Exception ex)
			{
				RhinoUiUtils.DisplayError(
					ex,
					"An exception happened when loading the " + assembly.GetName().Name + " plugin: ");
				// Container_ stays null here, so callers of Container get null and the next access
				// tries again.
				return false;
			}
		}

		public static IIocContainer Container
		{
			get
			{
				// Every access goes through Init, so the first user of Container triggers the
				// build whatever the call order.
				Init();
				return Container_;
			}
		}
	}
}

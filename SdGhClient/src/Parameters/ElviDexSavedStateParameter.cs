/*
 * A Grasshopper parameter that holds ElviDexSavedStateGoo items. For the first ten valid saved
 * states, its context menu offers three submenus: load inputs, load outputs and open in the
 * platform. Load clicks pass through IAsyncHelper to LoadInputsOutputs, which asks the floating
 * parameters service to build a named group. That method reports success or failure as runtime
 * messages on this parameter and then schedules a canvas redraw. The open entries build a frontend
 * URL from the saved state's model slug and its Id.
 */
using static Grasshopper.Instances;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Special;
using SdGhClient.Goo;
using SdGhClient.Models;
using SdGhClient.Service.Interfaces;
using ElviDex.Common.Threading;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SdGhClient.Parameters
{
    public class ElviDexSavedStateParameter : GH_Param<ElviDexSavedStateGoo>
    {
        private const int MaxMenuItems = 10;

        public override Guid ComponentGuid => new Guid("6b68c26e-ac36-4818-89d9-926d1c48972a");

        public override GH_Exposure Exposure => GH_Exposure.hidden;

        protected override System.Drawing.Bitmap Icon => Properties.Resources.sd_savedstate_icon_24x24;

        public ElviDexSavedStateParameter() : base(new GH_InstanceDescription("ElviDex Saved State", "SdSavedState", "Collection of ElviDex saved states. Local use only!", "Params", "Primitive")) { }

        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalMenuItems(menu);

            // With no data, only the base menu items appear.
            if (!m_data.Any()) return;

            Menu_AppendSeparator(menu);

            var loadInputs = new ToolStripMenuItem();
            loadInputs.Text = "Load Saved State inputs";
            loadInputs.ToolTipText = "Creation of saved state inputs runs in background.";

            var loadOutputs = new ToolStripMenuItem();
            loadOutputs.Text = "Load Saved State outputs";
            loadOutputs.ToolTipText = "Creation of saved state outputs runs in background.";

            // Filters out null and invalid goo items before taking ten, and the same list feeds
            // all three submenus.
            var savedStates = m_data.Where(x => x != null && x.IsValid).Select(x => x.Value).Take(MaxMenuItems).ToList();

            var asyncHelper = SdGhClientContainer.Container.Resolve<IAsyncHelper>();
            // The foreach variable is fresh on each iteration, so every handler loads the saved
            // state it was created for.
            foreach ( var savedState in savedStates)
            {
                // load inputs for saved state
                loadInputs.DropDownItems.Add(savedState.Name).Click 
                    += (s, e) => asyncHelper.RunSync(() => LoadInputsOutputs(savedState, true));

                // load outputs for saved state
                loadOutputs.DropDownItems.Add(savedState.Name).Click
                    += (s, e) => asyncHelper.RunSync(() => LoadInputsOutputs(savedState, false));

            }

            menu.Items.Add(loadInputs);
            menu.Items.Add(loadOutputs);

            // get platform frontend URL
            menu.Items.Add(OpenInPlatformMenuItem(savedStates));
        }

        /// <summary>
        /// Creates an input group when inputs is true and an output group otherwise. Any exception
        /// is turned into an error message on this parameter rather than escaping the menu click.
        /// </summary>
        private async Task LoadInputsOutputs(ElviDexSavedState savedState, bool inputs)
        {
            string which = inputs ? "Inputs" : "Outputs";
            try
            {
                // A state named "Facade" gives the group name "Facade inputs" or "Facade outputs".
                var groupName = savedState.Name + " " + which.ToLower();

                var svc = SdGhClientContainer.Container.Resolve<ISdGhFloatingParametersService>();

                var result =  inputs 
                    ? await svc.CreateFloatingParameterInputGroup(savedState, groupName)
                    : await svc.CreateFloatingParameterOutputGroup(savedState, groupName);

                // On failure, one summary error is added, followed by every message the service
                // returned, each at its own level.
                if (!result.Success)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, which + " group for ElviDex saved state '" + savedState.Name + "' not created.");
                    result.Messages.ForEach(kvp => AddRuntimeMessage(kvp.Key, kvp.Value));
                }
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Remark, which + " group for ElviDex saved state '" + savedState.Name + "' created.");

                // Requests a canvas redraw after a 1 ms delay so that the new group shows; this
                // runs on success and on failure alike.
                ActiveCanvas.ScheduleRegen(1);
            }
            catch(Exception e)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, e.Message);
            }
        }

        private ToolStripMenuItem OpenInPlatformMenuItem(List<ElviDexSavedState> savedStates)
        {
            // The frontend URL is read once here, and every entry's click handler captures it.
            var platformUrl = SdGhClientContainer.Container.Resolve<ISdGhExternalServicesFacade>().PlatformClient.GetPlatformFrontendUrl();
            
            var openInPlatform = new ToolStripMenuItem();
            openInPlatform.Text = "Open in ElviDex platform";

            foreach (var savedState in savedStates)
            {
                var menuItem = openInPlatform.DropDownItems.Add(savedState.Name);

                menuItem.Click
                    += (s, e) =>
                    {
                        // The link uses the slug of the model that the state belongs to; when that
                        // slug is empty, the click does nothing.
                        var slug = savedState?.ModelSlug;
                        if (!string.IsNullOrEmpty(slug))
                        {
                            // ModelSlug "tower" and Id "42" give
                            // "{platformUrl}/app/m/tower?saved-state=42".
                            var url = $@"{platformUrl}/app/m/{slug}?saved-state={savedState.Id}";
                            Process.Start(url);
                        }
                    };
            }

            return openInPlatform;
        }
    }
}

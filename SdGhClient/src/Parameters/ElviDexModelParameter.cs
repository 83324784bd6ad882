/*
 * A Grasshopper parameter that holds ElviDexModelGoo items and adds an "Open in ElviDex platform"
 * submenu to its context menu. While the menu is built, the platform frontend URL is read once
 * through the services facade from SdGhClientContainer. The first ten valid models each become an
 * entry labelled with the model's title. Clicking an entry opens that model's page with
 * Process.Start.
 */
using System;
using System.Linq;
using System.Drawing;
using SdGhClient.Goo;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using System.Windows.Forms;
using System.Diagnostics;
using SdGhClient.Service.Interfaces;
using SdGhClient.Models;

namespace SdGhClient.Parameters
{
    public class ElviDexModelParameter : GH_Param<ElviDexModelGoo>
    {
        /// <summary>
        /// Caps the number of submenu entries; the existing comment below gives the reason.
        /// </summary>
        const int MaxMenuItems = 10;

        /// <summary>
        /// Grasshopper identifies this parameter in saved definitions by this GUID, so the value
        /// must not change.
        /// </summary>
        public override System.Guid ComponentGuid => new Guid("501102df-7c64-41fc-b964-c7901beabe4a");
        /// <summary>
        /// Hidden exposure keeps the parameter off the toolbar panels.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override System.Drawing.Bitmap Icon => Properties.Resources.sd_model_icon_24x24;

        public ElviDexModelParameter() : base(new GH_InstanceDescription("ElviDex Model", "SdModel", "Collection of ElviDex models. Local use only!", "Params", "Primitive")) { }

        public override void AppendAdditionalMenuItems(ToolStripDropDown menu)
        {
            base.AppendAdditionalMenuItems(menu);

            // With no data, only the base menu items are shown and no separator is added.
            if (!m_data.Any() ) return;

            Menu_AppendSeparator(menu);

            // get platform frontend URL
            var svc = SdGhClientContainer.Container.Resolve<ISdGhExternalServicesFacade>();
            // The URL is fetched once per menu build, and every click handler below captures it.
            var platformUrl = svc.PlatformClient.GetPlatformFrontendUrl();

            // Show at most MaxMenuItems items, otherwise UI might hang
            var openInPlatform = new ToolStripMenuItem();
            openInPlatform.Text = $"Open in ElviDex platform";
            // Null or invalid goo items are dropped before the cap is applied, so up to ten usable
            // models get entries.
            var models = m_data.Where(x => x != null && x.IsValid).Select(x => x.Value).Take(MaxMenuItems).ToList();
            foreach(var model in models)
            {
                var menuItem = openInPlatform.DropDownItems.Add(model.Title);
                menuItem.Click += (s,e) =>
                {
                    // Each handler captures its own model, because a foreach variable is fresh on
                    // every iteration; an empty slug makes the click do nothing.
                    var slug = model?.Slug;
                    if (!string.IsNullOrEmpty(slug))
                    {
                        // With slug "tower", this opens "{platformUrl}/app/m/tower".
                        Process.Start($@"{platformUrl}/app/m/{slug}");
                    }
                };
            }
            menu.Items.Add(openInPlatform);
        }
    }
}

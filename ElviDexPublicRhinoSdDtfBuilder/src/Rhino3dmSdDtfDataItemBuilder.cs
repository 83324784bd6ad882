/*
 * Turns objects into SdDtf data items by adding them to one Rhino 3dm buffer view that this
 * builder creates on first use and then keeps. ComponentFactory must be set before CreateDataItem
 * or IsObjectSupported is first called, since both of them create the view through it. Each data
 * item joins the accessor returned for the added object with a type hint built from the root type
 * the view reports.
 */
using ElviDex.Public.Rhino.SdDtf.Factory;
using ElviDex.Public.SdDtf;
using ElviDex.Public.SdDtf.Builder;
using ElviDex.Public.SdDtf.Factory;

namespace ElviDex.Public.Rhino.SdDtf.Builder
{
    /// <summary>
    /// Rhino3dm SdDtf data item builder class.
    /// </summary>
    public class Rhino3dmSdDtfDataItemBuilder : ISdDtfDataItemBuilder
    {
        #region ISdDtfDataItemBuilder

        /// <inheritdoc/>
        public int Priority { get => 0; }

        /// <inheritdoc/>
        public ISdDtfRhComponentFactory ComponentFactory { private get; set; }

        #endregion ISdDtfDataItemBuilder

        /// <summary>
        /// Created on first use and then reused, so every object added through this builder goes
        /// into the same view.
        /// </summary>
        private IRhino3dmSdDtfBufferView BufferView { get; set; }
        private void EnsureHasBufferView()
        {
            if (BufferView == null)
            {
                var buf = ((ISdDtfComponentFactory)ComponentFactory).CreateBuffer(null);
                // The view starts with offset 0 and length 0 over a buffer created with no data.
                var view = ((ISdDtfComponentFactory)ComponentFactory).CreateBufferView(buf, 0L, 0L, "model/vnd.3dm", null, null);
                BufferView = ComponentFactory.CreateRhino3dmBufferView(view);
            }
        }

        /// <inheritdoc/>
        public ISdDtfDataItem CreateDataItem(object obj)
        {
            // Passes null attributes.
            return CreateDataItem(obj, null);
        }

        /// <inheritdoc/>
        public ISdDtfDataItem CreateDataItem(object obj, ISdDtfAttributes attributes)
        {
            EnsureHasBufferView();
            var accessor = BufferView.AddObject(obj, (ISdDtfComponentFactory)ComponentFactory);
            // Only the root type output is used here, and the boolean result is discarded.
            BufferView.CanObjectBeAdded(obj, out string rootType);
            var typeHint = ((ISdDtfComponentFactory)ComponentFactory).CreateTypeHint(rootType);
            return ((ISdDtfComponentFactory)ComponentFactory).CreateDataItem(accessor, typeHint, attributes);
        }

        /// <inheritdoc/>
        public bool IsObjectSupported(object obj)
        {
            // Checking support also creates the shared view if it does not exist yet.
            EnsureHasBufferView();
            return BufferView.CanObjectBeAdded(obj, out string _);
        }
    }
}

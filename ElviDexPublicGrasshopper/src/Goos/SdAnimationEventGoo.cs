/*
 * Wraps an animation event so it can travel through Grasshopper, and counts as valid only when a
 * value is set. Duplicate does not share the value. It turns the value into its JSON form and
 * rebuilds a new event from the property list its property factory makes of that JSON. ToString
 * shows the same JSON.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Expressions;
using Grasshopper.Kernel.Types;
using ElviDex.Public.Misc;

namespace ElviDex.Public.Grasshopper.Goos
{
    /// <summary>
    /// GH-Goo containing an animation event
    /// </summary>
    public class SdAnimationEventGoo : GH_Goo<ISdAnimationEvent>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SdAnimationEventGoo(ISdAnimationEvent animationEvent)
        {
            Value = animationEvent;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SdAnimationEventGoo() : base()
        {
        }

        public override bool IsValid
        {
            get { return !(Value is null); }
        }

        public override string TypeName
        {
            get { return "ElviDex Animation Event"; }
        }

        public override string TypeDescription
        {
            get { return "Object for defining animation events for the ElviDex 3D Viewer"; }
        }

        public override IGH_Goo Duplicate()
        {
            // Needs a non-null Value; calling it on an invalid goo would dereference null.
            return new SdAnimationEventGoo(new SdAnimationEvent(this.Value.PropertyFactory.PropertyList(this.Value.ToJObject())));
        }

        public override string ToString()
        {
            return IsValid ? "" + this.Value.ToJObject() : "Invalid " + TypeName;
        }
    }
}

/*
 * Wraps an animation for Grasshopper and is valid only with a non-null value. Duplicate rebuilds a
 * new animation from the property list that the value's property factory makes of its JSON form,
 * so copies share no instance. ToString prints that JSON, or "Invalid" followed by the type name.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Expressions;
using Grasshopper.Kernel.Types;
using ElviDex.Public.Misc;

namespace ElviDex.Public.Grasshopper.Goos
{
    /// <summary>
    /// GH-Goo containing an animation
    /// </summary>
    public class SdAnimationGoo : GH_Goo<ISdAnimation>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SdAnimationGoo(ISdAnimation animation)
        {
            Value = animation;
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        public SdAnimationGoo() : base()
        {
        }

        public override bool IsValid
        {
            get { return !(Value is null); }
        }

        public override string TypeName
        {
            get { return "ElviDex Animation"; }
        }

        public override string TypeDescription
        {
            get { return "Object for defining animations in the ElviDex 3D Viewer\nCombine several animations to an animation event"; }
        }

        public override IGH_Goo Duplicate()
        {
            // A non-null Value is required here, as the JSON round trip reads it directly.
            return new SdAnimationGoo(new SdAnimation(this.Value.PropertyFactory.PropertyList(this.Value.ToJObject())));
        }

        public override string ToString()
        {
            return IsValid ? "" + this.Value.ToJObject() : "Invalid " + TypeName;
        }
    }
}

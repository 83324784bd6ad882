/*
 * Holds one saved state of an ElviDex model: its ids, the slug of its model, timestamps,
 * visibility and a string-to-string map of parameter values. CreateGoo wraps it for Grasshopper.
 */
using System;
using System.Collections.Generic;

namespace SdGhClient.Models
{
    [Serializable]
    public sealed class ElviDexSavedState
    {
        public string Id { get; set; }
        public string PlatformBackendModelId { get; set; }
        public string GeometryBackendModelId { get; set; }
        public string ModelSlug { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string Visibility { get; set; }
        /// <summary>
        /// No constructor sets this map, so it stays null until it is assigned.
        /// </summary>
        public IDictionary<string, string> Parameters { get; set; }

        /// <summary>
        /// The goo's ToString returns this text; the parameter menus label their entries with Name
        /// directly.
        /// </summary>
        public override string ToString() => $"SD Saved State {Name}, {Visibility}";

        public Goo.ElviDexSavedStateGoo CreateGoo() => new Goo.ElviDexSavedStateGoo(this);
    }
}

/*
 * Holds the metadata of one ElviDex model as plain settable properties; ToString gives its display
 * text and CreateGoo wraps it for Grasshopper.
 */
using System;

namespace SdGhClient.Models {
    public sealed class ElviDexModel {
        public string PlatformBackendModelId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Slug { get; set; }
        public string GeometryBackendModelId { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }
        public string Visibility { get; set; }

        /// <summary>
        /// Null parts become empty text: Title "Tower", Slug null and Visibility "public" give "SD
        /// Model Tower (), public".
        /// </summary>
        public override string ToString() => $"SD Model {Title} ({Slug}), {Visibility}";

        public Goo.ElviDexModelGoo CreateGoo() => new Goo.ElviDexModelGoo(this);
    }
}

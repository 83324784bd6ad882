/*
 * Tests the Rhino attribute converter and reader from a fresh container. Object attributes go out
 * to a keyed attribute set and come back into another document. Nested layer paths are parsed and
 * their layers created or reused. Colors and plot weights are resolved through layer, parent and
 * material sources. Every RhinoDoc starts with a Default layer from its constructor, so layer
 * counts and indices count from that one layer.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ElviDex.Common.Attributes;
using ElviDex.Common.Container;
using ElviDex.Common.Rhino.Attributes;
using ElviDex.Public.Material;
using Rhino;
using Rhino.DocObjects;
using Xunit;

namespace ElviDex.Tests.Core
{
    public class AttributeConverterTests
    {
        /// <summary>
        /// Each test gets a new container and document, because xUnit builds the class once for
        /// each test, so layers added in one test never reach another.
        /// </summary>
        private readonly IIocContainer container = CoreContainer.Create();
        private readonly RhinoDoc doc = new RhinoDoc();

        /// <summary>
        /// Turns on every inclusion flag so each converted key can be checked. Only
        /// userTextPriority varies, choosing between the object's Name and a "name" user string.
        /// </summary>
        private IAttributeInclusionSettings AllSettings(bool userTextPriority)
        {
            var settings = container.Resolve<ISdCommonComponentsFactory>().CreateAttributeInclusionSettings();
            settings.Name = settings.Layer = settings.NestedLayer = settings.ObjectColor = settings.PlotColor = true;
            settings.PlotWeight = settings.Material = settings.UserText = true;
            settings.UserTextPriority = userTextPriority;
            return settings;
        }

        /// <summary>
        /// Adds a TestGeometry with these attributes and looks the object up again by the returned
        /// id, because the converter and the reader take a RhinoObject.
        /// </summary>
        private RhinoObject AddObject(ObjectAttributes attributes) => doc.Objects.FindId(doc.Objects.Add(new TestGeometry(), attributes));

        /// <summary>
        /// When userTextPriority is false, the object's own Name wins; when it is true, the user
        /// string under "name" replaces it.
        /// </summary>
        [Theory]
        [InlineData(false, "Wall 1")]
        [InlineData(true, "from user text")]
        public void RhinoObjectToSdAttributesAndBack(bool userTextPriority, string expectedName)
        {
            var walls = doc.Layers[doc.Layers.Add("Walls", Color.Red)];
            // Ext is a child of Walls, so its path is Walls::Ext. The expected blue and 0.35 come
            // from this layer, because the object attributes set neither a color nor a plot
            // weight.
            var ext = doc.Layers[doc.Layers.Add(new Layer { Name = "Ext", ParentLayerId = walls.Id, Color = Color.Blue, PlotWeight = 0.35 })];
            int material = doc.Materials.Add(new Material { DiffuseColor = Color.FromArgb(10, 20, 30), Shine = Material.MaxShine / 2 });
            var attributes = new ObjectAttributes { Name = "Wall 1", LayerIndex = ext.Index, PlotColor = Color.Green, PlotColorSource = ObjectPlotColorSource.PlotColorFromObject, MaterialIndex = material, MaterialSource = ObjectMaterialSource.MaterialFromObject };
            attributes.SetUserString("name", "from user text");
            attributes.SetUserString("fireRating", "F90");
            var settings = AllSettings(userTextPriority);
            var converter = container.Resolve<IRhObjectAttributeConverter>();
            var keys = container.Resolve<IReservedAttributeKeys>();

            var sd = converter.ConvertRhinoObjectAttributesToSdObjectAttributes(AddObject(attributes), settings);

            Assert.True(sd.TryGetValue(keys.Name, out string name) && name == expectedName);
            Assert.True(sd.TryGetValue(keys.NestedLayer, out string path) && path == "Walls::Ext");
            Assert.True(sd.TryGetValue(keys.Color, out Color color) && color == Color.Blue);
            Assert.True(sd.TryGetValue(keys.PlotColor, out Color plotColor) && plotColor == Color.Green);
            Assert.True(sd.TryGetValue(keys.PlotWeight, out double weight) && weight == 0.35);
            // The plot weight is stored as a double, so reading it as a string fails.
            Assert.False(sd.TryGetValue(keys.PlotWeight, out string _));
            Assert.True(sd.TryGetValue(keys.Material, out IMaterial sdMaterial) && sdMaterial.Color.ToArgb() == Color.FromArgb(10, 20, 30).ToArgb());

            var target = new RhinoDoc();
            var errors = new List<string>();
            // Converts into an empty document, so the Walls and Ext layers and the material must
            // be created there rather than found.
            var back = converter.ConvertSdObjectAttributesToRhinoObjectAttributes(sd, settings, target, errors);

            Assert.Empty(errors);
            Assert.Equal(expectedName, back.Name);
            Assert.Equal("Walls::Ext", target.Layers[back.LayerIndex].FullPath);
            // Values taken from the layer come back as object values with the FromObject sources.
            Assert.Equal((Color.Blue, ObjectColorSource.ColorFromObject), (back.ObjectColor, back.ColorSource));
            Assert.Equal((0.35, ObjectPlotWeightSource.PlotWeightFromObject), (back.PlotWeight, back.PlotWeightSource));
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), target.Materials[back.MaterialIndex].DiffuseColor.ToArgb());
            Assert.Equal(Material.MaxShine / 2, target.Materials[back.MaterialIndex].Shine);
            Assert.Equal("F90", back.GetUserString("fireRating"));
            // fireRating is kept as a user string, but the "name" user string is not written back.
            Assert.Null(back.GetUserString("name"));
        }

        /// <summary>
        /// The path " Walls :: Ext::::Brick" should give trimmed segments with the empty ones
        /// skipped, so Walls::Ext::Brick. After two conversions there must still be four layers
        /// (Default, Walls, Ext, Brick), because existing layers are reused.
        /// </summary>
        [Fact]
        public void NestedLayerPathReusesExistingLayersAndReportsInvalidNames()
        {
            var walls = doc.Layers.Add("Walls", Color.Red);
            var converter = container.Resolve<IRhObjectAttributeConverter>();
            var sd = container.Resolve<ISdCommonComponentsFactory>().CreateSdObjectAttributes(
                new Dictionary<string, object> { { container.Resolve<IReservedAttributeKeys>().NestedLayer, " Walls :: Ext::::Brick" }, { "weight", 2.5 } });
            var errors = new List<string>();

            var attributes = converter.ConvertSdObjectAttributesToRhinoObjectAttributes(sd, AllSettings(false), doc, errors);
            converter.ConvertSdObjectAttributesToRhinoObjectAttributes(sd, AllSettings(false), doc, errors);

            Assert.Equal("Walls::Ext::Brick", doc.Layers[attributes.LayerIndex].FullPath);
            Assert.Equal(4, doc.Layers.Count);
            // An unreserved key becomes a user string, and the double 2.5 is written as the text
            // "2.5".
            Assert.Equal("2.5", attributes.GetUserString("weight"));
            Assert.Empty(errors);

            sd = container.Resolve<ISdCommonComponentsFactory>().CreateSdObjectAttributes(
                new Dictionary<string, object> { { container.Resolve<IReservedAttributeKeys>().NestedLayer, "Walls::Bad;Name" } });
            attributes = converter.ConvertSdObjectAttributesToRhinoObjectAttributes(sd, AllSettings(false), doc, errors);

            // A segment that is not a valid layer name adds one message, and the layer index falls
            // back to Walls, the last segment that resolved.
            Assert.Equal(new[] { "Invalid layer name \"Bad;Name\"." }, errors);
            Assert.Equal(walls, attributes.LayerIndex);
        }

        /// <summary>
        /// The child takes its color and plot weight from the parent only when a hierarchy is
        /// passed. Without one the layer is used, giving blue and 0.5 instead of red and 1.5.
        /// </summary>
        [Fact]
        public void ReaderResolvesParentLayerAndMaterialSources()
        {
            var layer = doc.Layers[doc.Layers.Add(new Layer { Name = "L", Color = Color.Blue, PlotColor = Color.Gray, PlotWeight = 0.5 })];
            int material = doc.Materials.Add(new Material { DiffuseColor = Color.FromArgb(1, 2, 3) });
            var parent = AddObject(new ObjectAttributes { ObjectColor = Color.Red, ColorSource = ObjectColorSource.ColorFromObject, PlotWeight = 1.5, PlotWeightSource = ObjectPlotWeightSource.PlotWeightFromObject });
            var child = AddObject(new ObjectAttributes { LayerIndex = layer.Index, ColorSource = ObjectColorSource.ColorFromParent, PlotWeightSource = ObjectPlotWeightSource.PlotWeightFromParent, PlotColorSource = ObjectPlotColorSource.PlotColorFromLayer });
            var byMaterial = AddObject(new ObjectAttributes { ColorSource = ObjectColorSource.ColorFromMaterial, MaterialIndex = material, MaterialSource = ObjectMaterialSource.MaterialFromObject, PlotColorSource = ObjectPlotColorSource.PlotColorFromDisplay });
            var reader = container.Resolve<IRhObjectAttributeReader>();
            var hierarchy = new RhObjectParentHierarchy(parent);

            Assert.Equal(Color.Red, reader.ReadColor(child, hierarchy));
            Assert.Equal(Color.Blue, reader.ReadColor(child));
            Assert.Equal(1.5, reader.ReadPlotWeight(child, hierarchy));
            Assert.Equal(0.5, reader.ReadPlotWeight(child));
            Assert.Equal(Color.Gray, reader.ReadPlotColor(child));
            // With ColorFromMaterial and PlotColorFromDisplay, both the color and the plot color
            // are expected to be the material's diffuse color 1,2,3.
            Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), reader.ReadColor(byMaterial).ToArgb());
            Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), reader.ReadPlotColor(byMaterial).ToArgb());
        }
    }
}

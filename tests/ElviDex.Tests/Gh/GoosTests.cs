/*
 * Checks that the Grasshopper goos for export options, animations and animation events duplicate
 * their values and render them as text. The first test covers the layout of the export options
 * goo's text and its text when no options are set. The second builds an animation event from JSON,
 * edits the JSON, and builds an animation from it. It then checks that changing a duplicate's JSON
 * leaves both texts unchanged.
 */
using System;
using System.Collections.Generic;
using ElviDex.Public.Export;
using ElviDex.Public.Grasshopper.Goos;
using ElviDex.Public.Misc;
using ElviDex.Public.Rhino.Export;
using Grasshopper.Kernel.Types;
using Newtonsoft.Json.Linq;
using Xunit;

namespace ElviDex.Tests.Gh
{
    public class GoosTests
    {
        [Fact]
        public void ExportOptionsDuplicateAndText()
        {
            var goo = new ExportOptionsGoo(new RhObjectExporterOptions(ExportFormat.FormatTXT, new Dictionary<string, string> { { "EndOfLine", "LF" }, { "Encoding", "ASCII" } }));
            var copy = (ExportOptionsGoo)goo.Duplicate();

            Assert.NotSame(goo.Value, copy.Value);
            Assert.Equal((ExportFormat.FormatTXT, "ASCII"), (copy.Value.GetExportFormat(), copy.Value.GetPropertyValueAsString("Encoding")));
            // The format lines are split by "\n", while the option pairs are split by
            // Environment.NewLine, so the expected text follows the platform's line ending.
            Assert.Equal("Export format: txt\nExport options:\nEndOfLine=LF" + Environment.NewLine + "Encoding=ASCII", copy.ToString());
            Assert.Equal("Invalid RhObjectExporterOptions: Export options not set", new ExportOptionsGoo().ToString());
        }

        [Fact]
        public void AnimationAndEventDuplicatesAreIndependent()
        {
            var json = JObject.Parse("{\"trigger\":\"click\",\"animations\":[{\"duration\":2,\"translation\":[1,0,0]}]}");
            var animationEvent = new SdAnimationEvent(new SdPropertyFactory().PropertyList(json));
            // The edit must not reach the event that was already built: goos[1] still shows
            // "click" below, while the animation built next shows "hover".
            json["trigger"] = "hover";
            // The animation reuses the event's PropertyFactory to build its property list from the
            // edited JSON.
            var goos = new IGH_Goo[] { new SdAnimationGoo(new SdAnimation(animationEvent.PropertyFactory.PropertyList(json))), new SdAnimationEventGoo(animationEvent) };

            foreach (var goo in goos)
            {
                var copy = goo.Duplicate();
                Assert.NotSame(goo.ScriptVariable(), copy.ScriptVariable());
                Assert.Equal(goo.ToString(), copy.ToString());
                ((dynamic)copy.ScriptVariable()).ToJObject()["trigger"] = "changed";
                Assert.Equal(goo.ToString(), copy.ToString());
            }
            Assert.Contains("\"hover\"", goos[0].ToString());
            Assert.Contains("\"click\"", goos[1].ToString());
            // A goo built without a value names its type as invalid.
            Assert.Equal(("Invalid ElviDex Animation", "Invalid ElviDex Animation Event"), (new SdAnimationGoo().ToString(), new SdAnimationEventGoo().ToString()));
        }
    }
}

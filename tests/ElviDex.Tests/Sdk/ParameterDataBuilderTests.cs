/*
 * Tests the per-type parameter data builders, the utility that picks among them, and the
 * rate-limit error mapping. Parameter creates one parameter shape for all tests, and AssertBuilds
 * either expects an argument exception or checks the id and the built string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Http;
using ElviDex.Common.Container;
using ElviDex.SDK.Client;
using ElviDex.SDK.GeometryBackend;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.Util;
using Xunit;

namespace ElviDex.Tests.Sdk
{
    public class ParameterDataBuilderTests
    {
        /// <summary>
        /// Every test parameter has id "p", min -9 and two decimal places. max is also used as the
        /// length limit for strings.
        /// </summary>
        private static GeometryBackendParameterDto Parameter(ParameterTypeEnum type, decimal? max = null, params string[] choices)
            => new GeometryBackendParameterDto { Id = "p", Name = "P", Type = type, Min = -9, Max = max, DecimalPlaces = 2, Choices = new System.Collections.Generic.List<string>(choices) };

        /// <summary>
        /// expected null: the builder rejects the value.
        /// </summary>
        [Theory]
        [InlineData(ParameterTypeEnum.Float, 5.004, "5.00")]
        [InlineData(ParameterTypeEnum.Float, 5.006, null)]
        [InlineData(ParameterTypeEnum.Even, 4.0, "4")]
        [InlineData(ParameterTypeEnum.Even, 3.0, null)]
        [InlineData(ParameterTypeEnum.Odd, -3.0, "-3")]
        [InlineData(ParameterTypeEnum.Odd, 2.0, null)]
        public void NumberBuilderRoundsThenChecksRangeAndParity(ParameterTypeEnum type, double value, string expected)
            => AssertBuilds(new NumberParameterDataBuilderSingleton(), Parameter(type, 5), value, expected);

        /// <summary>
        /// The choices are "2", "b", "c". The string "2" matches choice text at index 0 and gives
        /// "0". "1" is no choice text, so it is taken as index 1. The long 2 is index 2, while "x"
        /// and 3 match nothing.
        /// </summary>
        [Theory]
        [InlineData("2", "0")]
        [InlineData("1", "1")]
        [InlineData(2L, "2")]
        [InlineData("x", null)]
        [InlineData(3L, null)]
        public void StringListBuilderPrefersChoiceTextOverIndex(object value, string expected)
            => AssertBuilds(new StringListParameterDataBuilderSingleton(), Parameter(ParameterTypeEnum.StringList, null, "2", "b", "c"), value, expected);

        /// <summary>
        /// The max of 3 limits length, so "abcd" is refused.
        /// </summary>
        [Theory]
        [InlineData("abc", "abc")]
        [InlineData("abcd", null)]
        public void StringBuilderChecksLength(string value, string expected)
            => AssertBuilds(new StringValueParameterDataBuilderSingleton(), Parameter(ParameterTypeEnum.String, 3), value, expected);

        [Fact]
        public void ColorBuilderWritesHexAndRejectsOtherData()
        {
            var builder = new ColorParameterDataBuilderSingleton();
            var parameter = Parameter(ParameterTypeEnum.Color);

            // A Color gives hex in RRGGBBAA order, so (128, 255, 16, 0) becomes 0xff100080.
            // Strings pass unchanged, and an int is refused.
            AssertBuilds(builder, parameter, Color.FromArgb(128, 255, 16, 0), "0xff100080");
            AssertBuilds(builder, parameter, "#abc", "#abc");
            AssertBuilds(builder, parameter, 5, null);
            // The builder throws ArgumentException for a parameter of a type other than Color.
            Assert.Throws<ArgumentException>(() => builder.Create(Parameter(ParameterTypeEnum.String), "#abc"));
        }

        [Fact]
        public void UtilPicksTheSupportingBuilderOfHighestPriority()
        {
            var util = Initializer.InitializeContainer(GetType().Assembly, new List<string> { "ElviDex", "ElviDexSDK" }, null, null, true).Resolve<IGeometryBackendUtil>();

            // The string "2.504" is rounded to "2.50" for a Float parameter but passes unchanged
            // for Mesh. The util gives null, not an exception, when no builder accepts 7 for a
            // String parameter.
            Assert.Equal("2.50", util.CreateParameterData(Parameter(ParameterTypeEnum.Float, 5), "2.504").StringValue);
            Assert.Equal("2.504", util.CreateParameterData(Parameter(ParameterTypeEnum.Mesh), "2.504").StringValue);
            Assert.Null(util.CreateParameterData(Parameter(ParameterTypeEnum.String, 5), 7));
            Assert.True(util.ParameterTypeRequiresSdtf(ParameterTypeEnum.Mesh));
            Assert.False(util.ParameterTypeRequiresSdtf(ParameterTypeEnum.String));
        }

        [Fact]
        public void ClientErrorMapsRateLimitToItsType()
        {
            var error = new GeometryBackendClientError("limited");

            // Status 429 maps to the rate-limit error, and any other status returns the same
            // instance.
            Assert.IsType<GeometryBackendRateLimitExceededError>(error.MapToSpecificType(new HttpResponse(new HttpResponseMessage((HttpStatusCode)429))));
            Assert.Same(error, error.MapToSpecificType(new HttpResponse(new HttpResponseMessage(HttpStatusCode.NotFound))));
        }

        /// <summary>
        /// ThrowsAny also accepts subclasses such as ArgumentOutOfRangeException.
        /// </summary>
        private static void AssertBuilds(IParameterDataBuilder builder, GeometryBackendParameterDto parameter, object value, string expected)
        {
            if (expected == null)
            {
                Assert.ThrowsAny<ArgumentException>(() => builder.Create(parameter, value));
                return;
            }

            var data = builder.Create(parameter, value);
            Assert.Equal("p", data.Id);
            Assert.Equal(expected, data.StringValue);
        }
    }
}

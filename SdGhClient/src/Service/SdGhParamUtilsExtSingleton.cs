/*
 * Maps geometry backend model parameters and output chunks to Grasshopper parameter objects, and
 * turns stored string values into Grasshopper goo. Both CreateGhParameter overloads pick a
 * parameter class by type or type hint and then share Named, which sets the name, nickname and
 * access. For model parameters, the injected backend util decides the access.
 * ConvertParameterStringValueToGoo parses the same types, so a parameter and its value agree in
 * kind: for example, Int becomes both Param_Integer and GH_Integer. GetInputDataAsStructure reads
 * an input as a tree and gives null when the tree is empty.
 */
using System.Globalization;
using System.Linq;
using ElviDex.Public.SdDtf.Util;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.SDK.Util;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using SdGhClient.Service.Interfaces;

namespace SdGhClient.Service
{
    public class SdGhParamUtilsExtSingleton : ISdGhParamUtilsExt
    {
        #region Data
        /// <summary>
        /// The only state, used solely to choose between tree and item access for model parameters.
        /// </summary>
        private readonly IGeometryBackendUtil geometryBackendUtil;

        #endregion

        #region Constructors
        public SdGhParamUtilsExtSingleton(IGeometryBackendUtil geometryBackendUtil)
        {
            this.geometryBackendUtil = geometryBackendUtil;
        }

        #endregion

        #region ISdGhParamUtilsExt

        /// <summary>
        /// Parameters sent as sdTF (geometry) take a whole tree, the others one item; Pool, Button and File get none.
        /// </summary>
        public IGH_Param CreateGhParameter(GeometryBackendParameterDto parameter)
        {
            IGH_Param param;
            switch (parameter.Type)
            {
                case ParameterTypeEnum.Float: param = new Param_Number(); break;
                // StringList shares the integer parameter with Int, Even and Odd, which matches
                // its integer parse in ConvertParameterStringValueToGoo.
                case ParameterTypeEnum.Int:
                case ParameterTypeEnum.Even:
                case ParameterTypeEnum.Odd:
                case ParameterTypeEnum.StringList: param = new Param_Integer(); break;
                case ParameterTypeEnum.String: param = new Param_String(); break;
                case ParameterTypeEnum.Color: param = new Param_Colour(); break;
                case ParameterTypeEnum.Boolean: param = new Param_Boolean(); break;
                case ParameterTypeEnum.Mesh: param = new Param_Mesh(); break;
                case ParameterTypeEnum.Curve: param = new Param_Curve(); break;
                case ParameterTypeEnum.Point: param = new Param_Point(); break;
                // Surface and Brep have no dedicated parameter class here and use the generic
                // object parameter.
                case ParameterTypeEnum.Surface:
                case ParameterTypeEnum.Brep: param = new Param_GenericObject(); break;
                // Types without a case return before Named, so the caller gets null and has to
                // skip that parameter.
                default: return null;
            }
            // Access is tree when the util reports that the type needs sdTF, and item otherwise;
            // the model parameter's name serves as both name and nickname.
            return Named(param, parameter.Name, geometryBackendUtil.ParameterTypeRequiresSdtf(parameter.Type) ? GH_ParamAccess.tree : GH_ParamAccess.item);
        }

        public IGH_Param CreateGhParameter(GeometryBackendOutputChunkDto chunk)
        {
            IGH_Param param;
            switch (chunk.TypeHint)
            {
                case OutputChunkTypehintEnum.Number: param = new Param_Number(); break;
                case OutputChunkTypehintEnum.String: param = new Param_String(); break;
                case OutputChunkTypehintEnum.Boolean: param = new Param_Boolean(); break;
                case OutputChunkTypehintEnum.Color: param = new Param_Colour(); break;
                case OutputChunkTypehintEnum.Mesh: param = new Param_Mesh(); break;
                case OutputChunkTypehintEnum.Curve: param = new Param_Curve(); break;
                case OutputChunkTypehintEnum.Point: param = new Param_Point(); break;
                // Any hint not listed falls back to a generic object parameter, so unlike the
                // model-parameter overload this one never returns null.
                default: param = new Param_GenericObject(); break;
            }
            // Outputs always get tree access, whatever their hint.
            return Named(param, chunk.Name, GH_ParamAccess.tree);
        }

        public IGH_Goo ConvertParameterStringValueToGoo(ParameterTypeEnum type, string value)
        {
            // A null value gives null goo instead of an exception; any other string that does not
            // parse makes the Parse calls below throw.
            if (value == null)
                return null;
            switch (type)
            {
                case ParameterTypeEnum.Float:
                    // Invariant culture means "1.5" parses as 1.5 whatever the machine's decimal
                    // separator is.
                    return new GH_Number(double.Parse(value, CultureInfo.InvariantCulture));
                case ParameterTypeEnum.Int:
                case ParameterTypeEnum.Even:
                case ParameterTypeEnum.Odd:
                case ParameterTypeEnum.StringList:
                    return new GH_Integer(int.Parse(value, CultureInfo.InvariantCulture));
                case ParameterTypeEnum.Boolean:
                    // bool.Parse accepts "true" or "false" in any letter case and throws on
                    // anything else, such as "1".
                    return new GH_Boolean(bool.Parse(value));
                case ParameterTypeEnum.Color:
                    // 0xRRGGBBAA
                    return new GH_Colour(SdDtfValueConverterSingleton.FromHex(value));
                // String and every other type, geometry types included, keep the raw text as a
                // string goo.
                default:
                    return new GH_String(value);
            }
        }

        public GH_Structure<IGH_Goo> GetInputDataAsStructure(IGH_DataAccess DA, int index, IGH_Param param)
        {
            // The tree is returned only if it was read and AllData(true), which skips nulls,
            // yields at least one item; a tree holding only nulls therefore also gives null.
            return DA.GetDataTree(index, out GH_Structure<IGH_Goo> tree) && tree.AllData(true).Any() ? tree : null;
        }

        #endregion

        /// <summary>
        /// Returns the same instance it was given, so callers can return the result directly.
        /// </summary>
        private static IGH_Param Named(IGH_Param param, string name, GH_ParamAccess access)
        {
            param.Name = name;
            param.NickName = name;
            param.Access = access;
            return param;
        }
    }
}

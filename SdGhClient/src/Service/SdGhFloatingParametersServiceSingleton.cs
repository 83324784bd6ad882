/*
 * Places Grasshopper objects on the active canvas that feed or mirror a component. Buttons and
 * drop-down value lists are created next to a chosen input of a component and wired to it as
 * sources. For the floating groups, the saved-state service supplies parameter or output-chunk
 * DTOs, and each one passes through a CreateOrUpdate method. That method either builds a new
 * parameter through the facade, stacks it in a vertical column and adds it to a fresh group, or
 * finds the matching parameter in an already existing group. It then fills the parameter's
 * persistent data from an sdTF chunk or a string value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;

using SdGhClient.Dto;
using SdGhClient.Service.Interfaces;
using SdGhClient.Util;
using SdGhClient.Models;
using ElviDex.SDK.GeometryBackend.DTO;
using ElviDex.Public.SdDtf;
using ElviDex.Public.Grasshopper.Utilities;
using ElviDex.Public.Grasshopper.SdDtf.Util;


namespace SdGhClient.Service
{

public class SdGhFloatingParametersServiceSingleton : ISdGhFloatingParametersService
{
    /// <summary>
    /// Supplies parameter creation, sdTF chunk extraction, value conversion and persistent-data
    /// casting for every component built here.
    /// </summary>
    private readonly ISdGhExternalServicesFacade facade;
    /// <summary>
    /// Source of the parameter DTOs and output chunk DTOs that the group methods lay out.
    /// </summary>
    private readonly ISdGhSavedStateService savedStateService;

    public SdGhFloatingParametersServiceSingleton(ISdGhSavedStateService savedStateService,
            ISdGhExternalServicesFacade facade)
    {
        this.savedStateService = savedStateService;
        this.facade = facade;
    }

    /// <summary>
    /// Creates a button and attaches it to the input with the provided index on the given parent component.
    /// </summary>
    /// <param name="component">Parent component</param>
    /// <param name="inputIndex">Input parameter index</param>
    /// <param name="buttonName">Name of the button</param>
    /// <returns>Returns the created button</returns>
    public GH_ButtonObject CreateButton(GH_Component component, int inputIndex, string buttonName)
    {
        var button = new GH_ButtonObject();
        button.CreateAttributes();

        // The pivot is computed after CreateAttributes, because the button needs attributes before
        // it can be measured or placed.
        var pivot = component.CalculateCenter(button, inputIndex);

        button.Name = buttonName;
        button.Attributes.Pivot = pivot;
        // Layout is recalculated after the pivot changes so the attributes' bounds match the new
        // position before the button is drawn.
        button.Attributes.ExpireLayout();
        button.Attributes.PerformLayout();

        component.OnPingDocument().AddObject(button, false);
        // Wiring the button as a source and then calling CollectData makes the input pick up the
        // button's value straight away, without waiting for a new solution.
        component.Params.Input[inputIndex].AddSource(button);
        component.Params.Input[inputIndex].CollectData();

        return button;
    }

    /// <summary>
    /// Creates the parameter components that populate this component's inputs on a floating location on the canvas.
    /// The components will be visible in a group.
    /// </summary>
    public async Task<Result<GH_Group>> CreateFloatingParameterInputGroup(ElviDexSavedState savedState, string groupName)
    {
        var result = new Result<GH_Group>();
        result.Success = true;

        var existingGroup = default(GH_Group);
        // A non-null group means no group with this nickname exists yet, so new parameters are
        // created. A null group means existingGroup was found, and its parameters are updated in
        // place instead.
        var group = CreateGroupIfNotAlreadyCreated(groupName, out existingGroup);

        var paramDtos = await savedStateService.GetParametersForInputAsync(savedState);
        // The spacing is based on all DTOs, but index advances only on success. Failed entries
        // therefore leave no gap and are packed at the end of the column.
        var totalNumber = paramDtos.Count();
        var index = 0;
        foreach (var dto in paramDtos)
        {
            var create = CreateOrUpdateParameterComponent(
                dto.ParameterDefinition,
                dto.ChunkWrapper?.Chunk,
                dto.Value,
                group ?? existingGroup,
                existingGroup != null,
                index,
                totalNumber
            );
            if (create.Success)
            {
                index += 1;
            }
            else
            {
                result.Messages.AddRange(create.Messages);
            }
        }

        // Only a newly created group that received objects is added to the document. When an
        // existing group was updated, group is null, so Success becomes false and ResultData is
        // null, even though the updates themselves may have worked.
        if (group != null && group.ObjectIDs.Count > 0)
        {
            Grasshopper.Instances.ActiveCanvas?.Document.AddObject(group, false);
        }
        else
        {
            result.Success = false;
        }

        result.ResultData = group;
        return result;
    }

    /// <summary>
    /// Creates the parameter components that populate this component's inputs on a floating location on the canvas.
    /// The components will be visible in a group.
    /// </summary>
    public async Task<Result<Dictionary<string, IGH_Param>>> CreateFloatingParameterInputGroup(string platformModelId,
        string groupName, PointF centerPivot, List<GeometryBackendParameterDto> paramsToUse
    )
    {
        var result = new Result<Dictionary<string, IGH_Param>>();
        result.Success = true;
        result.ResultData = new Dictionary<string, IGH_Param>();

        // This overload always starts a new group and never updates an existing one. Components
        // are placed around centerPivot rather than the viewport centre.
        var group = CreateGroup(groupName);

        // Parameters are fetched by model id with an empty dictionary of extra values.
        var paramDtos = await savedStateService.GetParametersForInputAsync(platformModelId, new Dictionary<string,string>());
        var totalNumber = paramsToUse.Count;

        var index = 0;
        foreach (var paramToUse in paramsToUse)
        {
            // Only parameters listed in paramsToUse are built, in that list's order. Ids with no
            // matching DTO are skipped without a message and do not advance the index.
            var dto = paramDtos.Where(dto => dto.ParameterDefinition.Id == paramToUse.Id).FirstOrDefault();

            if (dto == null)
            {
                continue;
            }

            var create = CreateOrUpdateParameterComponent(
                dto.ParameterDefinition,
                dto.ChunkWrapper?.Chunk,
                dto.Value,
                group,
                false,
                index,
                totalNumber,
                centerPivot
            );
            if (create.Success)
            {
                // The returned map is keyed by the requested parameter id. A successful create
                // always carries a non-null parameter here, because a null parameter is reported
                // as a failure.
                result.ResultData[paramToUse.Id] = create.ResultData;
                index += 1;
            }
            else
            {
                result.Messages.AddRange(create.Messages);
            }
        }

        if (group != null && group.ObjectIDs.Count > 0)
        {
            Grasshopper.Instances.ActiveCanvas?.Document.AddObject(group, false);
        }
        else
        {
            result.Success = false;
        }

        return result;
    }

    /// <summary>
    /// Creates the parameter components that contain the sdtf chunks included in this component's outputs.
    /// on a floating location on the canvas.
    /// The components will be visible in a group.
    /// </summary>
    public async Task<Result<GH_Group>> CreateFloatingParameterOutputGroup(ElviDexSavedState savedState, string groupName)
    {
        var result = new Result<GH_Group>();
        result.Success = true;

        var chunkDtos = await savedStateService.GetOutputChunksAsync(savedState);
        var existingGroup = default(GH_Group);
        // The same group rules as the input overload apply. However, an empty or existing group
        // does not set Success to false here, so the result only reports failures through its
        // messages.
        var group = CreateGroupIfNotAlreadyCreated(groupName, out existingGroup);

        var totalNumber = chunkDtos.Count();
        var index = 0;
        foreach (var dto in chunkDtos)
        {
            var create = CreateOrUpdateOutputChunkParameter(
                dto.ChunkDto,
                dto.ChunkWrapper.Chunk,
                group ?? existingGroup,
                existingGroup != null,
                index,
                totalNumber
            );

            if (create.Success)
            {
                index += 1;
            }
            else
            {
                result.Messages.AddRange(create.Messages);
            }
        }

        if (group != null && group.ObjectIDs.Count > 0)
        {
            Grasshopper.Instances.ActiveCanvas?.Document.AddObject(group, false);
        }

        result.ResultData = group;
        return result;
    }

    /// <summary>
    /// Attempts to find the group with the given name.
    /// If no group with that name exists, creates the group at an empty location in the document, and returns the group.
    /// If a group does exist, sets the out variable existingGroup and returns null
    /// </summary>
    public GH_Group CreateGroupIfNotAlreadyCreated(string groupName, out GH_Group existingGroup)
    {
        // An active canvas is required. With none, document is null and reading its Objects
        // throws.
        var document = Grasshopper.Instances.ActiveCanvas?.Document;

        // The first group whose nickname matches is used, so several groups with the same nickname
        // collapse onto the first one in document order.
        existingGroup = document.Objects
                .FirstOrDefault(o => o is GH_Group && o.NickName == groupName) as GH_Group;

        if (null == existingGroup)
        {
            return CreateGroup(groupName);
        }
        else
        {
            return null;
        }
    }

    /// <exception cref="ArgumentException"></exception>
    public GH_ValueList CreateValueList(GH_Component component, int inputIndex, IEnumerable<GH_ValueListItem> valueListOptions)
    {
        // Only inputs that have no existing sources get a value list, and it needs options.
        if (!valueListOptions.Any())
            throw new ArgumentException("valueListOptions must have items");
        if (component.Params.Input[inputIndex].SourceCount != 0)
            throw new ArgumentException("the input must have no sources");

        var valueList = new GH_ValueList();
        valueList.CreateAttributes();

        // PopulateValueListContent also adds the value list to the component's document. The steps
        // after it only position the list and connect it to the input.
        PopulateValueListContent(component, valueList, valueListOptions);

        var pivot = component.CalculateCenter(valueList, inputIndex);
        valueList.Attributes.Pivot = pivot;
        valueList.Attributes.ExpireLayout();
        valueList.Attributes.PerformLayout();
        component.Params.Input[inputIndex].AddSource(valueList);
        component.Params.Input[inputIndex].CollectData();

        return valueList;
    }

    /// <summary>
    /// Shared by the output-chunk path. The description set here is also the key that
    /// CreateOrUpdateOutputChunkParameter later uses to find this parameter in an existing group.
    /// </summary>
    private IGH_Param CreateFloatingParameterComponent(GeometryBackendOutputChunkDto chunkDto, string description, PointF pivot)
    {
        var document = Grasshopper.Instances.ActiveCanvas?.Document;

        var component = facade.SdGhParamUtilsExt.CreateGhParameter(chunkDto);

        if (null == component)
            return null;

        component.Description = description;
        // Attributes are created only when the facade returned a parameter without them, so the
        // pivot and layout calls below have something to act on.
        if (component.Attributes == null)
        {
            component.CreateAttributes();
        }
        component.Attributes.Pivot = pivot;
        component.Attributes.ExpireLayout();
        component.Attributes.PerformLayout();

        document.AddObject(component, false);

        return component;
    }

    /// <summary>
    /// Same steps as the chunk overload, but the parameter type comes from a parameter definition.
    /// </summary>
    private IGH_Param CreateFloatingParameterComponent(GeometryBackendParameterDto parameter, string description, PointF pivot)
    {
        var document = Grasshopper.Instances.ActiveCanvas?.Document;

        var component = facade.SdGhParamUtilsExt.CreateGhParameter(parameter);

        if (null == component)
            return null;

        component.Description = description;
        if (component.Attributes == null)
        {
            component.CreateAttributes();
        }
        component.Attributes.Pivot = pivot;
        component.Attributes.ExpireLayout();
        component.Attributes.PerformLayout();

        document.AddObject(component, false);

        return component;
    }
    
    /// <summary>
    /// Stacks parameters in one column on center.X, 30 units apart and centred vertically on
    /// center.Y; the formula reduces to y = (index − (total−1)/2) × 30. For example, with
    /// totalNumber 3, index 0 gives idx 2 and y = 30 − 60 = −30, index 1 gives 0, and index 2 gives
    /// +30. A single parameter sits exactly on the centre.
    /// </summary>
    private PointF CalculateFloatingParamCenter(PointF center, int index, int totalNumber)
    {
        var idx = totalNumber - 1 - index;
        int dst = 30;

        float y = (totalNumber - 1) * dst / 2f - idx * dst;
        float x = 0f;

        return new PointF(center.X - x, center.Y + y);
    }
    
    /// <summary>
    /// Creates a grasshopper group.
    /// </summary>
    private GH_Group CreateGroup(string groupName)
    {
        // The group is not added to the document here. Callers add it only once it holds at least
        // one object.
        var group = new GH_Group();
        group.NickName = groupName;
        group.Colour = System.Drawing.Color.Cyan;
        return group;
    }

    /// <summary>
    /// Creates a parameter component from platform output chunk data.
    /// 
    /// If <paramref name="updateExisting"/> is true, then the existing parameter component in a group containing this chunk
    /// will be updated with new data.
    /// Otherwise a new parameter component will be created at the given location.
    /// </summary>
    private Result<IGH_Param> CreateOrUpdateOutputChunkParameter(GeometryBackendOutputChunkDto chunkDto, ISdDtfChunk chunk, GH_Group group, bool updateExisting, int index, int numberOfParameters, PointF? pivot = null)
    {
        var result = new Result<IGH_Param>();
        result.Success = true;
        var id = chunkDto.Id;

        var name = chunkDto.Name;

        // A mismatch between the DTO id and the chunk name throws instead of returning a failed
        // result, so it ends the whole group operation.
        if (id != chunk.Name)
        {
            throw new ArgumentException($"Chunk id of DTO \"{id}\" does not match chunk id of asset \"{chunk.Name}\"");
        }

        var typehint = chunk.TypeHint?.Name;
        if (typehint == null)
        {
            result.AddMessage(GH_RuntimeMessageLevel.Warning, $"The sdTF asset does not contain a typehint for chunk id \"{id}\", name \"{name}\".");
            result.Success = false;
            return result;
        }

        // The description doubles as the lookup key in update mode, so its format must stay
        // identical between creating and updating. Writing "c" plus desc.Substring(1) turns the
        // leading "Chunk" into "chunk" inside the messages.
        string desc = id == name ? $"Chunk id and name: {id}, typehint: {typehint}" : $"Chunk id: {id}, chunk name: {name}, typehint: {typehint}";

        IGH_Param param;

        if (false == updateExisting)
        {
            // Without an explicit pivot, the column is centred on the middle of the current
            // viewport.
            var p = pivot ?? Grasshopper.Instances.ActiveCanvas.Viewport.MidPoint;
            
            param = CreateFloatingParameterComponent(
                chunkDto,
                desc,
                CalculateFloatingParamCenter(p, index, numberOfParameters)
            );
            if (null == param)
            {
                result.AddMessage(GH_RuntimeMessageLevel.Warning, $"Failed to create floating parameter for c{desc.Substring(1)}");
                result.Success = false;
                return result;
            }

            group.AddObject(param.InstanceGuid);
        }
        else
        {
            // In update mode a parameter that is not found leaves param null. The method then
            // returns success without changing anything.
            param = group.Objects()
                .FirstOrDefault(o => o.Description == desc && o is IGH_Param) as IGH_Param;
        }

        if (param != null)
        {
            ElviDex.Public.Grasshopper.SdDtf.Util.IGhSdDtfChunkData chunkData = null;
            try
            {
                // In create mode the parameter has already been added to the document and the
                // group, so it stays there even if the extraction fails.
                chunkData = facade.GhStructureToSdtfAssetConverter.ExtractChunkData(chunk);
            }
            catch (Exception ex)
            {
                result.AddMessage(GH_RuntimeMessageLevel.Warning, $"Data conversion failed for c{desc.Substring(1)}: {ex.Message}");
                result.Success = false;
                return result;
            }

            // A failed population is only a Remark and does not clear Success. ResultData is never
            // assigned in this method, and its caller reads only Success and Messages.
            if (false == facade.GhCasting.PopulateParamPersistent(param, chunkData.GH_Structure, true))
            {
                result.AddMessage(GH_RuntimeMessageLevel.Remark, $"Could not set persistent data for c{desc.Substring(1)}");
            }
        }

        return result;
    }

    private Result<IGH_Param> CreateOrUpdateParameterComponent(GeometryBackendParameterDto parameter, ISdDtfChunk chunk, string value, GH_Group group, bool updateExisting, int index, int numberOfParameters, PointF? pivot = null)
    {
        GH_Structure<IGH_Goo> structure = null;
        // A parameter with no chunk goes on with a null structure. A chunk that cannot be
        // converted fails before any component is created or looked up.
        if (chunk != null)
        {
            try
            {
                var chunkData = facade.GhStructureToSdtfAssetConverter.ExtractChunkData(chunk);
                structure = chunkData.GH_Structure;
            } 
            catch (Exception e)
            {
                var result = new Result<IGH_Param>();
                result.Success = false;
                result.AddMessage(GH_RuntimeMessageLevel.Warning, $"Data conversion failed for parameter name \"{parameter.Name}\", type: \"{parameter.Type}\", id: \"{parameter.Id}\": {e.Message}");
                return result;
            }
        }

        return CreateOrUpdateParameterComponent(parameter, value, structure, group, updateExisting, index, numberOfParameters, pivot);
    }

    private Result<IGH_Param> CreateOrUpdateParameterComponent(GeometryBackendParameterDto parameter, string value, GH_Structure<IGH_Goo> structure, GH_Group group, bool updateExisting, int index, int numberOfParameters, PointF? pivot = null)
    {
        var result = new Result<IGH_Param>();
        result.Success = true;
        // The "n" plus desc.Substring(1) messages below rely on desc starting with "Name", which
        // becomes "name".
        string desc = $"Name: {parameter.Name}, type: {parameter.Type}), id: {parameter.Id}";

        IGH_Param param;

        if (false == updateExisting)
        {
            var p = pivot ?? Grasshopper.Instances.ActiveCanvas.Viewport.MidPoint;
            
            param = CreateFloatingParameterComponent(
                parameter,
                desc,
                CalculateFloatingParamCenter(p, index, numberOfParameters)
            );
            if (null == param)
            {
                result.AddMessage(GH_RuntimeMessageLevel.Warning, $"Failed to create floating parameter for n{desc.Substring(1)}");
                result.Success = false;
                return result;
            }

            group.AddObject(param.InstanceGuid);
        }
        else
        {
            // Existing parameters are matched by Name here, while output chunks are matched by
            // Description.
            param = group.Objects()
                .FirstOrDefault(o => o.Name == parameter.Name && o is IGH_Param) as IGH_Param;
        }

        if (param != null)
        {
            var success = true;
            if (facade.GeometryBackendUtil.ParameterTypeRequiresSdtf(parameter.Type))
            {
                // For sdTF-backed types with no chunk data, nothing is written, and success stays
                // true.
                if (null != structure)
                {
                    success = facade.GhCasting.PopulateParamPersistent(param, structure, true);
                }
            }
            else
            {
                // Other types take their value from the DTO's string value, converted to goo by
                // parameter type.
                IGH_Goo goo = facade.SdGhParamUtilsExt.ConvertParameterStringValueToGoo(parameter.Type, value);
                success = facade.GhCasting.PopulateParamPersistent(param, goo);
            }

            if (false == success)
            {
                result.AddMessage(GH_RuntimeMessageLevel.Remark, $"Could not set persistent data for n{desc.Substring(1)}");
            }
        }

        // ResultData can be null with Success true, when update mode finds no parameter with that
        // name.
        result.ResultData = param;
        return result;
    }

    private GH_ValueList PopulateValueListContent(GH_Component component, GH_ValueList valueList, IEnumerable<GH_ValueListItem> valueListOptions)
    {
        // Any existing items are replaced in full, and the list is shown as a drop-down.
        valueList.ListMode = GH_ValueListMode.DropDown;
        valueList.ListItems.Clear();
        valueList.ListItems.AddRange(valueListOptions);

        // The value list goes into the component's document before its layout is recalculated, so
        // the later pivot and source wiring in CreateValueList act on an object that is already on
        // the canvas.
        component.OnPingDocument().AddObject(valueList, false);
        valueList.Attributes.ExpireLayout();
        valueList.Attributes.PerformLayout();

        return valueList;
    }
}

} // end namespace
